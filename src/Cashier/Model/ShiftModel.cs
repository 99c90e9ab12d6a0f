/*
 * Holds one shift's descriptive and summary values: store, user, terminal and POS identifiers, a
 * position, several times, a remark, a snapshot title, three quantities, a counted amount and a
 * date. Each property compares with its backing field, returns on equality, and otherwise stores
 * the value and hands its name to OnPropertyChanged from BaseModel. Times and dates are plain
 * strings, so no parsing, ordering or time-zone handling happens here. The quantities are doubles,
 * while the counted amount is a decimal that starts at -1 rather than 0.
 */
namespace Cashier.Model
{
    using Cashier.Infrastructure.Model;
    /// <summary>
    /// Every string starts null and every double at 0, so assigning those values to a fresh
    /// instance is silent. Only ActualAmount has a non-default starting value.
    /// </summary>
    public class ShiftModel : BaseModel
    {
        /// <summary>
        ///  门店名称
        /// </summary>
        string storeName;
        public string StoreName
        {
            get { return storeName; }
            set
            {
                if (string.Equals(storeName, value))
                {
                    return;
                }

                storeName = value;
                OnPropertyChanged(nameof(StoreName));
            }
        }

        /// <summary>
        /// 用户名称
        /// </summary>
        string userName;
        public string UserName
        {
            get { return userName; }
            set
            {
                if (string.Equals(userName, value))
                {
                    return;
                }

                userName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }

        /// <summary>
        /// 终端机号
        /// </summary>
        string terminalNo;
        public string TerminalNo
        {
            get { return terminalNo; }
            set
            {
                if (string.Equals(terminalNo, value))
                {
                    return;
                }

                terminalNo = value;
                OnPropertyChanged(nameof(TerminalNo));
            }
        }

        /// <summary>
        /// 职务
        /// </summary>
        string position;
        public string Position
        {
            get { return position; }
            set
            {
                if (string.Equals(position, value))
                {
                    return;
                }

                position = value;
                OnPropertyChanged(nameof(Position));
            }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        string userId;
        /// <summary>
        /// UserId is kept as text, and nothing converts or validates it, so any string, including
        /// an empty one, is accepted.
        /// </summary>
        public string UserId
        {
            get { return userId; }
            set
            {
                if (string.Equals(userId, value))
                {
                    return;
                }

                userId = value;
                OnPropertyChanged(nameof(UserId));
            }
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        string startTime;
        /// <summary>
        /// Times are compared as ordinal strings, so "09:00" and "9:00" are different values and
        /// switching between them is reported even though they name the same moment.
        /// </summary>
        public string StartTime
        {
            get { return startTime; }
            set
            {
                if (string.Equals(startTime, value))
                {
                    return;
                }

                startTime = value;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        string endTime;
        public string EndTime
        {
            get { return endTime; }
            set
            {
                if (string.Equals(endTime, value))
                {
                    return;
                }

                endTime = value;
                OnPropertyChanged(nameof(EndTime));
            }
        }

        /// <summary>
        /// 收银机号
        /// </summary>
        string posNo;
        public string PosNo
        {
            get { return posNo; }
            set
            {
                if (string.Equals(posNo, value))
                {
                    return;
                }

                posNo = value;
                OnPropertyChanged(nameof(PosNo));
            }
        }

        /// <summary>
        /// 第一单时间
        /// </summary>
        string firstOrderTime;
        public string FirstOrderTime
        {
            get { return firstOrderTime; }
            set
            {
                if (string.Equals(firstOrderTime, value))
                {
                    return;
                }

                firstOrderTime = value;
                OnPropertyChanged(nameof(FirstOrderTime));
            }
        }

        /// <summary>
        /// 最后单时间
        /// </summary>
        string lastOrderTime;
        public string LastOrderTime
        {
            get { return lastOrderTime; }
            set
            {
                if (string.Equals(lastOrderTime, value))
                {
                    return;
                }

                lastOrderTime = value;
                OnPropertyChanged(nameof(LastOrderTime));
            }
        }

        /// <summary>
        /// 结班时间
        /// </summary>
        string shiftTime;
        /// <summary>
        /// ShiftTime and ShiftDate are separate strings set independently; neither is derived from
        /// the other or from StartTime and EndTime.
        /// </summary>
        public string ShiftTime
        {
            get { return shiftTime; }
            set
            {
                if (string.Equals(shiftTime, value))
                {
                    return;
                }

                shiftTime = value;
                OnPropertyChanged(nameof(ShiftTime));
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        string shiftRemak;
        /// <summary>
        /// The remark is free text with no trimming or length limit, so a change in whitespace
        /// alone counts as a change.
        /// </summary>
        public string ShiftRemak
        {
            get { return shiftRemak; }
            set
            {
                if (string.Equals(shiftRemak, value))
                {
                    return;
                }

                shiftRemak = value;
                OnPropertyChanged(nameof(ShiftRemak));
            }
        }

        /// <summary>
        /// 订单快照数据标题
        /// </summary>
        string checkAmountTitle;
        /// <summary>
        /// This is a title string only; no amounts are attached to it in this class.
        /// </summary>
        public string CheckAmountTitle
        {
            get { return checkAmountTitle; }
            set
            {
                if (string.Equals(checkAmountTitle, value))
                {
                    return;
                }

                checkAmountTitle = value;
                OnPropertyChanged(nameof(CheckAmountTitle));
            }
        }

        /// <summary>
        /// 数量
        /// </summary>
        double quantity;
        /// <summary>
        /// Doubles are compared with ==, so 0.0 and -0.0 count as the same value. NaN never equals
        /// itself, so assigning NaN is reported on every call.
        /// </summary>
        public double Quantity
        {
            get { return quantity; }
            set
            {
                if (quantity == value)
                {
                    return;
                }

                quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
        }

        /// <summary>
        /// 退货数量
        /// </summary>
        double backQuantity;
        public double BackQuantity
        {
            get { return backQuantity; }
            set
            {
                if (backQuantity == value)
                {
                    return;
                }

                backQuantity = value;
                OnPropertyChanged(nameof(BackQuantity));
            }
        }

        /// <summary>
        /// 合计数量
        /// </summary>
        double totalQuantity;
        /// <summary>
        /// TotalQuantity is stored as given, not computed. With Quantity 10 and BackQuantity 2, it
        /// stays at whatever was last assigned, so any consistency with the other two comes from
        /// the caller.
        /// </summary>
        public double TotalQuantity
        {
            get { return totalQuantity; }
            set
            {
                if (totalQuantity == value)
                {
                    return;
                }

                totalQuantity = value;
                OnPropertyChanged(nameof(TotalQuantity));
            }
        }

        /// <summary>
        /// 实点金额
        /// </summary>
        decimal actualAmount = decimal.MinusOne;
        /// <summary>
        /// Starts at decimal.MinusOne. On a new instance, assigning 0 is a change that is reported,
        /// while assigning -1 is silent, so a value of -1 can mean either never set or explicitly
        /// set to -1.
        /// </summary>
        public decimal ActualAmount
        {
            get { return actualAmount; }
            set
            {
                if (decimal.Equals(actualAmount, value))
                {
                    return;
                }

                actualAmount = value;
                OnPropertyChanged(nameof(ActualAmount));
            }
        }

        /// <summary>
        /// 日期
        /// </summary>
        string shiftDate;
        public string ShiftDate
        {
            get { return shiftDate; }
            set
            {
                if (string.Equals(shiftDate, value))
                {
                    return;
                }

                shiftDate = value;
                OnPropertyChanged(nameof(ShiftDate));
            }
        }
    }
}
