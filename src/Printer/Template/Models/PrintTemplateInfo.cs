/*
 * Holds one print template's data as a Prism bindable model: id, type, size, style, name, content
 * object, dot dimensions, a background URL and several flags. Every setter compares the new value
 * with its backing field and returns early on a match, raising PropertyChanged only on a real
 * change. Strings are compared ordinally, so values differing only in case still notify.
 * VariableValueTemplate pairs a key and a DataType with a dynamically typed value.
 */
using Printer.Main.Template.Models;
using Printer.Template.Enums;
using System;

namespace Printer.Template.Models
{
    /// <summary>
    /// 打印模板数据模型
    /// </summary>
    public class PrintTemplateInfo:Prism.Mvvm.BindableBase
    {


        private long nq;

        /// <summary>
        /// 记录编号-模板类型表  
        /// </summary>
        public long Id
        {
            get { return nq;  }
            set {
                // Assigning the current value returns here, so bindings see no change event for
                // it.
                if (nq == value)
                {
                    return;
                }
                else
                {
                    nq = value;
                    RaisePropertyChanged(nameof(Id));
                    
                }
            }
        }

        private int nr;

        /// <summary>
        /// 模板类型《模板类型表》 
        /// </summary>
        public int TemplateType
        {
            get { return nr; }
            set {
                if (nr == value)
                {
                    return;
                }

                nr = value;
                RaisePropertyChanged(nameof(TemplateType));
            }
        }

        private string ns;

        /// <summary>
        /// 模板尺寸
        /// </summary>
        public string TemplateSize
        {
            get { return ns; }
            set
            {
                // Ordinal comparison treats null and an empty string as different, so switching
                // between them notifies.
                if (string.Equals(ns, value, StringComparison.Ordinal))
                {
                    return;
                }
                ns = value;
                
                RaisePropertyChanged(nameof(TemplateSize));

            }
        }

        private string nt;

        /// <summary>
        /// 标签类型
        /// </summary>
        public string TemplateStyle
        {
            get { return nt; }
            set {

                if (string.Equals(nt, value, StringComparison.Ordinal))
                {
                    return;
                }
                nt = value;
                RaisePropertyChanged(nameof(TemplateStyle));
            }
        }

        private string _TemplateName;

        public string TemplateName
        {
            get { return _TemplateName; }
            set { 
                if(string.Equals(_TemplateName, value, StringComparison.Ordinal))
                {
                    return;
                }

                // SetProperty assigns the field and raises PropertyChanged for TemplateName
                // through its caller member name.
                SetProperty(ref _TemplateName, value);
            }
        }



        /// <summary>
        /// Starts as a new PrintTemplateContent instead of null.
        /// </summary>
        private PrintTemplateContent nu = new PrintTemplateContent();

        public PrintTemplateContent TemplateContent
        {
            get { return nu; }
            set {
                // object.Equals is used, so whether a new instance counts as unchanged depends on
                // PrintTemplateContent's Equals; without an override only the same reference skips
                // notification.
                if (Equals(nu, value))
                {
                    return;
                }


                nu = value;
                RaisePropertyChanged(nameof(TemplateContent));
            }
        }

        /// <summary>
        /// IsCreate starts true for every new instance until it is set false.
        /// </summary>
        private bool nv = true;

        public bool IsCreate
        {
            get { return nv; }
            set {
                if (nv == value)
                {
                    return;
                } 
                nv = value;
                RaisePropertyChanged(nameof(IsCreate));
            }
        }

        private bool nw;

        /// <summary>
        /// 是否系统模板
        /// </summary>
        public bool IsSystem
        {
            get { return nw; }
            set {
                if (nw == value)
                {
                    return;
                } 
                nw = value;
                RaisePropertyChanged(nameof(IsSystem));
            }
        }

        private bool nx;

        /// <summary>
        /// 是否当前使用模板
        /// </summary>
        public bool IsUsing
        {
            get { return nx; }
            set {
                if (nx == value)
                {
                    return;
                } 
                nx = value;
                RaisePropertyChanged(nameof(IsUsing));
            }
        }

        private int ny;
        /// <summary>
        /// 长度（点）
        /// </summary>
        public int DotWidth { get => ny;
            set
            {
                if (ny == value)
                {
                    return;
                }
                ny = value;
                RaisePropertyChanged(nameof(DotWidth));
            }
        }

        private int nz;
        /// <summary>
        /// 高度（点）
        /// </summary>
        public int DotHeight { get =>nz;
            set
            {
                if (nz == value)
                {
                    return;
                }
                nz = value;
                RaisePropertyChanged(nameof(DotHeight));
            }
        }


        private string oa;
        

        public string BgUrl
        {
            get { return oa; }
            set {
                if (string.Equals(oa, value, StringComparison.Ordinal))
                {
                    return;
                }
                oa = value;
                RaisePropertyChanged(nameof(BgUrl));
            }
        }

        private bool ob;

        public bool IsShowPopup { get => ob;
            set
            {
                if (ob == value)
                {
                    return;
                }

                ob = value;
                RaisePropertyChanged(nameof(IsShowPopup));
            }
        }
    }



    /// <summary>
    /// 变量数据
    /// </summary>
    public class VariableValueTemplate
    {
        /// <summary>
        /// 变量标识
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 变量类型
        /// </summary>
        public DataType DataType { get; set; }

        /// <summary>
        /// 变量值
        /// </summary>
        public dynamic Value { get; set; }
    }



}
