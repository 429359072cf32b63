using UnityEngine;

public class UIPartsView : MonoBehaviour
{
}
