/*
 * A menu row that holds the background Image ScrollMenu tints.
 */
using UnityEngine;
using UnityEngine.UI;

public class RowMenuItem : MonoBehaviour
{
    public Image background;
}
