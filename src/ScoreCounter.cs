/*
 * Shows the hero's x position, floored plus one, as the score, and freezes it in green once
 * GameOver is called.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
    public GUIText guitext;
    public GameObject hero;
    private bool isGameOver = false;

    void Start()
    {
        guitext.text = "Score: 0";
    }

    void Update()
    {
        // Text changes only above 10: x = 10.3 gives 11 and updates, while x = 9.9 gives 10 and
        // keeps the old text.
        if (((Mathf.FloorToInt(hero.transform.position.x) + 1) > 10) && !isGameOver)
        {
            guitext.text = "Score: " + (Mathf.FloorToInt(hero.transform.position.x) + 1);
        }
    }

    public void GameOver()
    {
        isGameOver = true;
        guitext.material.SetColor("_Color", new Color(0, 0.75f, 0));
    }
}
