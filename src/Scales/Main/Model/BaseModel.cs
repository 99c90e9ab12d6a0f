/*
 * Empty base that gives models Prism's BindableBase change-notification support.
 */
using Prism.Mvvm;

namespace Scales.Main.Model
{
    public class BaseModel : BindableBase
    {

    }
}
