/*
 * Declares a component class with no fields and no methods.
 */
using UnityEngine;

public class UICameraOrientation : MonoBehaviour
{
}
