/*
 * Declares a MonoBehaviour script that has no fields or message methods.
 */
using UnityEngine;

public class propeller : MonoBehaviour
{
}
