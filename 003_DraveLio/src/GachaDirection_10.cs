using UnityEngine;
using System.Collections.Generic;

public class GachaDirection_10 : MonoBehaviour
{
}
