/*
 * Holds the interaction distance that the drill scripts use as their raycast range.
 */
using UnityEngine;

public class globalVariables : MonoBehaviour
{
    public float interactionDistance;

}
