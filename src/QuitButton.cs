/*
 * Ends the application when QuitApp is called.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour
{
  public void QuitApp()
  {
    Application.Quit();
  }
}
