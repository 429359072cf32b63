/*
 * Chat text row that holds a reference to a monster button object.
 */
using UnityEngine;

public class UIChatTextRow : MonoBehaviour 
{
    public GameObject m_gObjMonsterBtn;
}
