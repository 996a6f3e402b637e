/*
 * Marks a level prop; Rolling drives its body only while activeProp is true.
 */
using UnityEngine;

public class Prop : MonoBehaviour
{
    public bool activeProp = true;
}
