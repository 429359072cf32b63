/*
 * Base type of every reply structure; its Set does nothing until a subclass overrides it.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class StructureBase
{
    protected String strKey;
    protected String strValue;

    public StructureBase() { }

    public virtual void Set(ref Dictionary<string, System.Object> _dic)
    {
    }
}
