/*
 * Declares a BaseListManager specialization with string type arguments, adding only an empty
 * constructor.
 */
using UnityEngine;

public class DescriptionManager : BaseListManager<DescriptionManager, string, string >
{
    public DescriptionManager()
    {
    }
}
