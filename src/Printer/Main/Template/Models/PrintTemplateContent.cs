/*
 * Bindable JSON model of a print template: the "config", "data" and "type" keys map to three
 * properties, and each setter stores the new value and raises a change notification only when it
 * differs from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Newtonsoft.Json;
using Printer.Template.Contorl;
using System.Windows;
using Prism.Mvvm;

namespace Printer.Main.Template.Models
{
    public class PrintTemplateContent:BindableBase
    {
        /// <summary>
        /// 主体字段
        /// </summary>
        private List<ConfigType> _config;
        [JsonProperty("config")]
        public List<ConfigType> Config
        {
            get { return _config; }
            set
            {
                // object.Equals on a List compares references, so adding or removing items in the
                // existing list raises no notification; assign a new list to notify bindings.
                if (object.Equals(_config, value)) return;
                _config = value;
                OnPropertyChanged(PrintTemplateContentConst.Config);
            }
        }

        private List<TemplateData> _data;
        [JsonProperty("data")]
        public List<TemplateData> Data
        {
            get { return _data; }
            set
            {
                if (object.Equals(_data, value)) return;
                _data = value;
                OnPropertyChanged(PrintTemplateContentConst.Data);
            }
        }

        private int _type;
        [JsonProperty("type")]
        public int Type
        {
            get { return _type; }
            set
            {
                if (_type == value) return;
                _type = value;
                OnPropertyChanged(PrintTemplateContentConst.Type);
            }
        }
    }
}
