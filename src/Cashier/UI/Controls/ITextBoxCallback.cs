/*
 * Lets a TextBox supply an action that TextBoxBehaviors runs when typed input exceeds MaxValue.
 */
using System;

namespace Cashier.UI.Controls
{
    public interface ITextBoxCallback
    {
        Action OverMaxAction { get; set; }

    }
}
