/*
 * An attribute that passes its header text to HeaderAttribute and adds nothing else.
 */
using UnityEngine;


public class EnumLabelAttribute : HeaderAttribute
{
    public EnumLabelAttribute(string header)
        : base(header)
    {

    }
}
