/*
 * An empty MonoBehaviour: it adds no fields, messages or behaviour.
 */
using UnityEngine;

public class SHAnimationDigital : MonoBehaviour
{
}
