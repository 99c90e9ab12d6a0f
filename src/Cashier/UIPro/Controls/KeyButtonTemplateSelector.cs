/*
 * Picks the visual template for each on-screen keyboard key from its KeyModel.KeyType, so one
 * items control can draw normal, confirm, backspace, case, language and symbol keys differently.
 * Each template is a settable property filled in from XAML. A key type with no branch of its own
 * gets NormalKeyTemplate, and items that are not a KeyModel fall through to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UIPro.Controls
{
    public class KeyButtonTemplateSelector : DataTemplateSelector
    {

        public DataTemplate NormalKeyTemplate { get; set; }

        public DataTemplate ConfirmKeyTemplate { get; set; }

        public DataTemplate BackspaceKeyTemplate { get; set; }

        public DataTemplate GotoUpperKeyTemplate { get; set; }

        public DataTemplate GotoLowerKeyTemplate { get; set; }

        public DataTemplate CnEnKeyTemplate { get; set; }

        public DataTemplate NumberSymbolTemplate { get; set; }

        public DataTemplate ToFoldUpTemplate { get; set; }

        public DataTemplate ToSymbolTemplate { get; set; }

        /// <summary>
        /// Return, ToAbc and ToNumber all share ToSymbolTemplate with ToSymbol, so those four keys
        /// look alike; a template property left unset yields null for its key type.
        /// </summary>
        public override DataTemplate? SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            // Kept as the fallback for key types not listed in the switch below.
            DataTemplate template = this.NormalKeyTemplate;
            KeyModel key = item as KeyModel;
            if (null != key)
            {
                switch (key.KeyType)
                {
                    case KeyType.Normal:
                        return this.NormalKeyTemplate;
                    case KeyType.ConfirmKey:
                        return this.ConfirmKeyTemplate;
                    case KeyType.Backspace:
                        return this.BackspaceKeyTemplate;
                    case KeyType.ToUpper:
                        return this.GotoUpperKeyTemplate;
                    case KeyType.ToLower:
                        return this.GotoLowerKeyTemplate;
                    case KeyType.CnEn:
                        return this.CnEnKeyTemplate;
                    case KeyType.NumberSymbol:
                        return this.NumberSymbolTemplate;
                    case KeyType.ToFoldUp:
                        return this.ToFoldUpTemplate;
                    case KeyType.ToSymbol:
                        return this.ToSymbolTemplate;
                    case KeyType.Return:
                        return this.ToSymbolTemplate;
                    case KeyType.ToAbc:
                        return this.ToSymbolTemplate;
                    case KeyType.ToNumber:
                        return this.ToSymbolTemplate;
                    default:
                        return template;
                }
            }
            // Only reached when the item is not a KeyModel, including when it is null.
            return base.SelectTemplate(item, container);

        }

    }
}
