/*
 * Carries an audioClick callback that takes one object argument.
 */
using System;
using UnityEngine;

namespace Common.UI
{
public class UIContext
{
    public Action<object> audioClick;

    public UIContext()
    {
    }
}

}
