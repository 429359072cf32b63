/*
 * An empty MonoBehaviour: no fields and no methods, so it adds no behaviour.
 */
using UnityEngine;

public class ExtraIndicators : MonoBehaviour
{
}
