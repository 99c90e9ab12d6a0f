/*
 * Keeps the ticket-printing options as JSON in the dictionary_table row whose Key is 'tickets'.
 * Construction builds one default entry per PrintTicketEnum member and merges saved IsChecked and
 * PrintCount values onto them, inserting a default row if none exists. It then publishes the
 * result as PrintTicketConfigs and offers print counts 1 to 5. It also sets the static
 * PrintTicketConfig.CheckedAction, so a change to any entry's IsChecked reserializes the whole
 * collection into that row. The static hook is overwritten on each construction, so the most
 * recently built view model handles changes for every PrintTicketConfig.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Share;
using Cashier.Data.DAL;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Helper;
using Cashier.Model.DbEntity;
using Cashier.Service;
using Cashier.UI.Controls;
using HandyControl.Controls;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DialogParameters = Prism.Services.Dialogs.DialogParameters;

namespace Cashier.Main.ViewModels
{
    public class TicketTypeViewModel:MiveDorViewModelBase
    {
        /// <summary>
        /// The getter returns a new command on each read. Running it removes every view from
        /// "OverlayRegion", using the region manager taken from the global container.
        /// </summary>
        public DelegateCommand ReturnCommand
        {
            get
            {
                return new(() =>
                {
                    var regin = Cashier.Infrastructure.GlobalContainer.Resolve<IRegionManager>();
                    regin.Regions["OverlayRegion"].RemoveAll();
                });
            }
        }

        private ObservableCollection<PrintTicketConfig> printTicketConfigs;

        /// <summary>
        /// The full list is serialized on every save, so this order is the order stored in the
        /// database.
        /// </summary>
        public ObservableCollection<PrintTicketConfig> PrintTicketConfigs
        {
            get { return printTicketConfigs; }
            set
            {
                if (Equals(printTicketConfigs, value))
                    return;
                printTicketConfigs = value;
                RaisePropertyChanged();
            }
        }


        private List<int> printPayTicketCounts;

        /// <summary>
        /// Choices for the pay-ticket print count. Because this is a plain List, items added after
        /// assignment raise no collection notifications.
        /// </summary>
        public List<int> PrintPayTicketCounts
        {
            get { return printPayTicketCounts; }
            set
            {
                if (Equals(printPayTicketCounts, value))
                    return;
                printPayTicketCounts = value;
                RaisePropertyChanged();
            }
        }

        private int printPayTicketCount;

        /// <summary>
        /// Selected pay-ticket copy count. Changing it alone does not save; the value is copied
        /// onto the PayTicket entry only when PrintTicketChecked runs.
        /// </summary>
        public int PrintPayTicketCount
        {
            get { return printPayTicketCount; }
            set
            {
                if (printPayTicketCount == value)
                    return;
                printPayTicketCount = value;
                RaisePropertyChanged();
            }
        }
        #region 构造函数
        public TicketTypeViewModel() : base()
        {
            this.InitTicketConfig();
            PrintPayTicketCounts = new List<int>();
            // The loop runs for i = 1 through 5, producing [1, 2, 3, 4, 5].
            for (int i = 1; i < 6; i++)
            {
                PrintPayTicketCounts.Add(i);
            }

            // This assignment comes after InitTicketConfig, so IsChecked values set while merging
            // saved settings do not reach this instance's save handler.
            PrintTicketConfig.CheckedAction = PrintTicketChecked;
        }
        /// <summary>
        /// 打印小票的选项发生改变时
        /// </summary>
        /// <param name="obj"></param>
        public void PrintTicketChecked(PrintTicketConfig obj)
        {
            string sql = "select * from dictionary_table where Key='tickets'";
            EntityBaseDAL<dictionary_table> dal = new EntityBaseDAL<dictionary_table>();
            dictionary_table dictionary_Table = dal.GetBySql(sql);
            if (dictionary_Table != null)
            {
                if (obj.PrintTicketEnum == PrintTicketEnum.PayTicket)
                {
                    // Assigning PrintCount raises PropertyChanged but not CheckedAction, so this
                    // does not re-enter this method.
                    obj.PrintCount = printPayTicketCount;
                }
                // Serializes every entry, not just obj, so the stored row always holds the
                // complete list.
                dictionary_Table.Value=JsonConvert.SerializeObject(this.PrintTicketConfigs);
                dal.UpdateById(dictionary_Table);
            }
        }
        #endregion

        #region 初始化项目
        /// <summary>
        /// Writes the backing field printPayTicketCount directly, so no property notification fires
        /// during construction.
        /// </summary>
        private void InitTicketConfig()
        {
            var tiketlist = TicketTypeViewModel.LoadTicketsSettingWithCompensation();
            foreach (var item in tiketlist)
            {
                if (item.PrintTicketEnum == PrintTicketEnum.PayTicket)
                {
                    printPayTicketCount = item.PrintCount;
                }
            }
            this.PrintTicketConfigs = new ObservableCollection<PrintTicketConfig>(tiketlist);
        }
        /// <summary>
        /// 加载小票类型设置
        /// </summary>
        /// <returns></returns>
        public static IList<PrintTicketConfig> LoadTicketsSettingWithCompensation()
        {
            var defaultTickets = GetAllDefaultTickets();//获取小票类型枚举，判断是否需要入库
            var sql = "select * from dictionary_table where Key='tickets'";
            EntityBaseDAL<dictionary_table> dal = new EntityBaseDAL<dictionary_table>();
            dictionary_table dictionary_Table = dal.GetBySql(sql);
            // When the row is missing, or its Value fails IsNotNullAndEmpty, the insert branch
            // runs instead of the merge.
            if (dictionary_Table != null && dictionary_Table.Value.IsNotNullAndEmpty())
            {
                try
                {
                    // Any exception while parsing or merging goes to ExceptionHandler, and the
                    // defaults are returned. They are partly merged if the failure happened midway
                    // through the loop.
                    var defaultsetting = JsonConvert.DeserializeObject<List<PrintTicketConfig>>(dictionary_Table.Value);
                    foreach (var item in defaultTickets)
                    {
                        //补全从配置文件里取出来的对象，可能配置文件不具备一些小票类型，需要后期补回配置文件里
                        var result = defaultsetting.Find(o => o.PrintTicketEnum == item.PrintTicketEnum);
                        if (result != null)
                        {
                            item.IsChecked = result.IsChecked;
                            item.PrintCount = result.PrintCount;

                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.Handle(ex, "反序列化小票类型出错");
                }

            }
            else
            {
               //首次配置入库
                var dic = new dictionary_table
                {
                    id=IdWorker.Instance.nextId(),
                    Key="tickets",
                    Value=JsonConvert.SerializeObject(defaultTickets),
                };
                // First run: stores the unmerged defaults under a new id from IdWorker.
                dal.Insert(dic);
            }          
            return defaultTickets;
        }
        /// <summary>
        /// 读取小票类型枚举集合，
        /// </summary>
        /// <returns></returns>
        private static IList<PrintTicketConfig> GetAllDefaultTickets()
        {
            IList<PrintTicketConfig> printTicketConfigs = new List<PrintTicketConfig>();
            var fieldInfos = typeof(PrintTicketEnum).GetFields();
            // Placeholder values that are overwritten on each loop pass.
            PrintTicketEnum value = PrintTicketEnum.PayTicket;
            bool checkvalue = false;
            foreach (var item in fieldInfos)
            {
                if (item.FieldType.IsEnum)
                {
                    Enum.TryParse(item.Name, out value);
                    if ((int)value >= 0 && (int)value <= 3)/*默认前几项处理*/
                    {
                        checkvalue = true;
                    }
                    else { checkvalue = false; }/*默认前几项处理*/
                    printTicketConfigs.Add(new()
                    {
                        IsChecked = checkvalue,
                        PrintTicketEnum = value
                    });
                }
            }
            return printTicketConfigs;
        }
        #endregion

    }


    /// <summary>
    /// One ticket type's print option, bindable through INotifyPropertyChanged. A change to
    /// IsChecked also calls the shared static CheckedAction.
    /// </summary>
    public class PrintTicketConfig : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances and set by the TicketTypeViewModel constructor. While it is
        /// null, checked-state changes are not saved.
        /// </summary>
        public static Action<PrintTicketConfig> CheckedAction;

        private PrintTicketEnum printTicketEnum;
        public PrintTicketEnum PrintTicketEnum
        {
            get { return printTicketEnum; }
            set
            {
                if (printTicketEnum == value)
                    return;
                printTicketEnum = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts at 1, so new entries, and deserialized ones whose JSON lacks PrintCount, print
        /// one copy.
        /// </summary>
        private int printCount = 1;
        public int PrintCount
        {
            get { return printCount; }
            set
            {
                if (printCount == value)
                    return;
                printCount = value;
                RaisePropertyChanged();
            }
        }

        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                RaisePropertyChanged();
                // Fires after the notification and only when the value actually changes. That
                // includes assignments made while merging saved settings or during JSON
                // deserialization.
                CheckedAction?.Invoke(this);
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName supplies the calling property's name, so setters call this without
            // arguments.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
