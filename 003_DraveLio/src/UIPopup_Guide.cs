using UnityEngine;

public class UIPopup_Guide : UIPopupBase
{
}
