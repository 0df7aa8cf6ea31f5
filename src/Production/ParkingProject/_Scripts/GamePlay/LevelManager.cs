/*
 * Declares the easy and hard difficulty values; it has no behaviour.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public enum Difficulty
    {
        easy,
        hard
    }
}
