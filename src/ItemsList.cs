/*
 * Holds an inspector-assigned GameObject array, empty by default rather than null.
 */
using UnityEngine;

public class ItemsList : MonoBehaviour
{
    public GameObject[] items = new GameObject[0];
}
