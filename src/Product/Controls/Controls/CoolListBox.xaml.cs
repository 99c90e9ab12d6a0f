/*
 * Implements a user control that lists CoolType entries under alphabetical headers and lets a
 * press on a letter scroll to that letter's header. Setting Types runs Init, which files each
 * entry into one of 27 SortedDictionary buckets keyed by its name. The bucket is A to Z, from a
 * leading Latin letter or from the pinyin of a leading Han character, or '#' for anything else.
 * Init then flattens the buckets that have entries, each led by a Title header, into ShowType.
 * Presses and drags show a floating bubble and scroll aToZListBox so the header sits at the top,
 * which relies on ShowType and the list box items having the same order. Clicking an entry runs
 * SelectedCommand with its Id, and SelectedItem changes set IsChecked on Types and their children
 * and select the matching list item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using hyjiacan.py4n;

namespace Product.Controls.Controls
{
    /// <summary>
    /// CoolListBox.xaml 的交互逻辑
    /// </summary>
    public partial class CoolListBox : System.Windows.Controls.UserControl
    {
        public CoolListBox()
        {
            // Loads the XAML and connects grid, nullborder, aToZListBox, border and text, which
            // Init and the event handlers all use.
            InitializeComponent();
        }

        #region 属性

        /// <summary>
        /// 所选项
        /// </summary>
        public CoolType SelectedItem
        {
            get { return (CoolType)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        /// <summary>
        /// Registered to bind two-way by default, so a binding without an explicit Mode writes back
        /// to its source whenever the property is set on the control.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(CoolType), typeof(CoolListBox),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnSelectedItemChanged));

        /// <summary>
        /// Forwards only non-null new values, so setting SelectedItem to null leaves every
        /// IsChecked flag and the list box selection as they were.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d == null)
                return;

            var control = (CoolListBox)d;
            var newItem = e.NewValue as CoolType;
            var oldItem = e.OldValue as CoolType;

            if (newItem != null)
            {
                // 更新选中状态
                control.UpdateSelectionState(oldItem, newItem);
            }
        }

        /// <summary>
        /// Sets IsChecked by Id across two levels of Types. A top-level entry is checked if it
        /// matches or any of its children matches, and every other entry is cleared. Example:
        /// selecting a child with Id 7 under a parent with Id 2 leaves parent 2 and child 7 checked
        /// and everything else unchecked. oldValue is not read.
        /// </summary>
        private void UpdateSelectionState(CoolType oldValue, CoolType newValue)
        {
            // 清除之前的选中状态
            if (Types != null)
            {
                foreach (var type in Types)
                {
                    // Runs before the children loop so that a matching child below can still raise
                    // the parent to true; in the reverse order this line would overwrite that.
                    type.IsChecked = type.Id == newValue.Id;

                    if (type.Children != null && type.Children.Count > 0)
                    {
                        foreach (CoolType child in type.Children)
                        {
                            child.IsChecked = child.Id == newValue.Id;
                            // A matching child also checks its parent, even though the parent's
                            // own Id differs.
                            if (child.IsChecked)
                                type.IsChecked = true;
                        }
                    }
                }
            }

            if (newValue != null)
            {
                if (aToZListBox != null)
                {
                    // Cast<CoolType> requires every list box item, headers included, to be a
                    // CoolType. Matching is by Id, and the first item with an equal Id wins.
                    var matchingItem = aToZListBox.Items
                        .Cast<CoolType>()
                        .FirstOrDefault(t => t.Id == newValue.Id);

                    // When no item has that Id, the list box keeps whatever selection it had.
                    if (matchingItem != null)
                    {
                        aToZListBox.SelectedItem = matchingItem;
                    }
                }
            }
        }

        /// <summary>
        /// 选中事件
        /// </summary>
        public System.Windows.Input.ICommand SelectedCommand
        {
            // Executed by TextBlock_MouseDown with the clicked entry's Id as the parameter, not
            // the CoolType itself. It must be set before any entry is clicked.
            get { return (System.Windows.Input.ICommand)GetValue(SelectedCommandProperty); }
            set { SetValue(SelectedCommandProperty, value); }
        }
        public static readonly DependencyProperty SelectedCommandProperty =
         DependencyProperty.Register("SelectedCommand", typeof(System.Windows.Input.ICommand), typeof(CoolListBox), new PropertyMetadata());

        /// <summary>
        /// 商品类型属性集合
        /// </summary>
        public List<CoolType> Types
        {
            get { return (List<CoolType>)GetValue(TypesProperty); }
            set { SetValue(TypesProperty, value); }
        }
        /// <summary>
        /// The callback fires only when a different list object is assigned. Adding to or removing
        /// from the same List does not rebuild ShowType, so a refresh needs a new list assigned.
        /// </summary>
        public static readonly DependencyProperty TypesProperty =
            DependencyProperty.Register("Types", typeof(List<CoolType>), typeof(CoolListBox), new PropertyMetadata(OnTypesChanged));

        /// <summary>
        /// 商品最近点击类型
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CoolType> Recently
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<CoolType>)GetValue(RecentlyProperty); }
            set { SetValue(RecentlyProperty, value); }
        }

        /// <summary>
        /// Only its Count is read, in Init, to show or hide grid. Init runs only on Types changes,
        /// so later changes to this collection do not toggle grid until Types is replaced.
        /// </summary>
        public static readonly DependencyProperty RecentlyProperty =
            DependencyProperty.Register("Recently", typeof(System.Collections.ObjectModel.ObservableCollection<CoolType>), typeof(CoolListBox));

        /// <summary>
        /// Every change of Types rebuilds the buckets and ShowType from scratch, with no carry-over
        /// from the previous list.
        /// </summary>
        private static void OnTypesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (CoolListBox)d;
            control.Init();
        }

        /// <summary>
        /// 商品类型显示
        /// </summary>
        public List<CoolType> ShowType
        {
            get { return (List<CoolType>)GetValue(ShowTypeProperty); }
            set { SetValue(ShowTypeProperty, value); }
        }

        /// <summary>
        /// Holds the list Init builds: for each bucket that has entries, in A to Z order and then
        /// '#', its Title header followed by its entries. Mouse_Up finds header positions here and
        /// uses them as indexes into aToZListBox.Items.
        /// </summary>
        public static readonly DependencyProperty ShowTypeProperty =
            DependencyProperty.Register("ShowType", typeof(List<CoolType>), typeof(CoolListBox));

        #endregion

        #region 字典

        /// <summary>
        /// One bucket per initial letter, keyed by entry name, so each bucket enumerates in the
        /// default string comparer's order; dicOther collects names that map to no letter. Init
        /// clears each bucket and reseeds it with its header, so a Count of 1 means a bucket has no
        /// real entries.
        /// </summary>
        System.Collections.Generic.SortedDictionary<string, CoolType> dicA = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicB = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicC = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicD = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicE = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicF = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicG = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicH = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicI = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicJ = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicK = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicL = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicM = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicN = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicO = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicP = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicQ = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicR = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicS = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicT = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicU = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicV = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicW = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicX = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicY = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicZ = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        System.Collections.Generic.SortedDictionary<string, CoolType> dicOther = new System.Collections.Generic.SortedDictionary<string, CoolType>();
        #endregion

        #region 方法
        /// <summary>
        /// Rebuilds ShowType from Types in three steps: reseed every bucket with its header, route
        /// each entry through AddDicToinary, then join the buckets that gained entries. It reads
        /// Recently.Count and Types.Count directly, so both must be non-null when Types changes.
        /// Example: Types of Banana, Apple and Avocado gives header A, Apple, Avocado, header B,
        /// Banana.
        /// </summary>
        private void Init()
        {
            if (Recently.Count == 0)
                grid.Visibility = Visibility.Collapsed;
            else
                grid.Visibility = Visibility.Visible;

            // An empty Types shows nullborder, and the rest of Init still runs and produces an
            // empty ShowType, because every bucket keeps only its header.
            if (Types.Count == 0)
                nullborder.Visibility = Visibility.Visible;
            else
                nullborder.Visibility = Visibility.Collapsed;

            #region 初始化字典
            // Clear is needed because the buckets are fields reused across calls. Without it,
            // entries from an earlier Types would remain, and adding the header key a second time
            // would throw.
            dicA.Clear();
            // The header uses the bare letter as both key and Name and has Title = true. The Title
            // flag is how Mouse_Up tells it apart from a real entry with the same name.
            dicA.Add("A", new CoolType() { Name = "A", Title = true });

            dicB.Clear();
            dicB.Add("B", new CoolType() { Name = "B", Title = true });

            dicC.Clear();
            dicC.Add("C", new CoolType() { Name = "C", Title = true });

            dicD.Clear();
            dicD.Add("D", new CoolType() { Name = "D", Title = true });

            dicE.Clear();
            dicE.Add("E", new CoolType() { Name = "E", Title = true });

            dicF.Clear();
            dicF.Add("F", new CoolType() { Name = "F", Title = true });

            dicG.Clear();
            dicG.Add("G", new CoolType() { Name = "G", Title = true });

            dicH.Clear();
            dicH.Add("H", new CoolType() { Name = "H", Title = true });

            dicI.Clear();
            dicI.Add("I", new CoolType() { Name = "I", Title = true });

            dicJ.Clear();
            dicJ.Add("J", new CoolType() { Name = "J", Title = true });

            dicK.Clear();
            dicK.Add("K", new CoolType() { Name = "K", Title = true });

            dicL.Clear();
            dicL.Add("L", new CoolType() { Name = "L", Title = true });

            dicM.Clear();
            dicM.Add("M", new CoolType() { Name = "M", Title = true });

            dicN.Clear();
            dicN.Add("N", new CoolType() { Name = "N", Title = true });

            dicO.Clear();
            dicO.Add("O", new CoolType() { Name = "O", Title = true });

            dicP.Clear();
            dicP.Add("P", new CoolType() { Name = "P", Title = true });

            dicQ.Clear();
            dicQ.Add("Q", new CoolType() { Name = "Q", Title = true });

            dicR.Clear();
            dicR.Add("R", new CoolType() { Name = "R", Title = true });

            dicS.Clear();
            dicS.Add("S", new CoolType() { Name = "S", Title = true });

            dicT.Clear();
            dicT.Add("T", new CoolType() { Name = "T", Title = true });

            dicU.Clear();
            dicU.Add("U", new CoolType() { Name = "U", Title = true });

            dicV.Clear();
            dicV.Add("V", new CoolType() { Name = "V", Title = true });

            dicW.Clear();
            dicW.Add("W", new CoolType() { Name = "W", Title = true });

            dicX.Clear();
            dicX.Add("X", new CoolType() { Name = "X", Title = true });

            dicY.Clear();
            dicY.Add("Y", new CoolType() { Name = "Y", Title = true });

            dicZ.Clear();
            dicZ.Add("Z", new CoolType() { Name = "Z", Title = true });

            dicOther.Clear();
            // The catch-all header's Name is '#', so Mouse_Up can reach this bucket only from a
            // TextBlock whose text is '#'.
            dicOther.Add("#", new CoolType() { Name = "#", Title = true });
            #endregion

            List<CoolType> tlist = new List<CoolType>();

            foreach (CoolType type in Types)
            {
                // A Latin initial goes straight to the switch as a one-character string.
                if (IsFirstLetterEnglish(type.Name))
                {
                    char first = type.Name[0];
                    AddDicToinary(first.ToString(), type);
                }
                else
                {
                    // Anything else gets a letter only from a leading Han character's pinyin.
                    // Digits, symbols and characters outside the checked ranges yield null, which
                    // becomes the empty string and falls to the '#' bucket.
                    var first = GetFirstLetterOrDefault(type.Name);
                    AddDicToinary(first ?? "", type);

                }
            }

            // Count > 1 skips buckets that hold only their header. A letter with no entries
            // therefore gets no header in ShowType and cannot be jumped to. The same test repeats
            // for each bucket below.
            if (dicA.Count>1)
            {
                // Enumerates in key order, header included, so entries come out sorted by name. A
                // duplicate stored under a Guid-suffixed key is placed by that longer key.
                foreach (var item in dicA)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicB.Count > 1)
            {
                foreach (var item in dicB)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicC.Count > 1)
            {
                foreach (var item in dicC)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicD.Count > 1)
            {
                foreach (var item in dicD)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicE.Count > 1)
            {
                foreach (var item in dicE)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicF.Count > 1)
            {
                foreach (var item in dicF)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicG.Count > 1)
            {
                foreach (var item in dicG)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicH.Count > 1)
            {
                foreach (var item in dicH)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicI.Count > 1)
            {
                foreach (var item in dicI)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicJ.Count > 1)
            {
                foreach (var item in dicJ)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicK.Count > 1)
            {
                foreach (var item in dicK)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicL.Count > 1)
            {
                foreach (var item in dicL)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicM.Count > 1)
            {
                foreach (var item in dicM)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicN.Count > 1)
            {
                foreach (var item in dicN)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicO.Count > 1)
            {
                foreach (var item in dicO)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicP.Count > 1)
            {
                foreach (var item in dicP)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicQ.Count > 1)
            {
                foreach (var item in dicQ)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicR.Count > 1)
            {
                foreach (var item in dicR)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicS.Count > 1)
            {
                foreach (var item in dicS)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicT.Count > 1)
            {
                foreach (var item in dicT)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicU.Count > 1)
            {
                foreach (var item in dicU)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicV.Count > 1)
            {
                foreach (var item in dicV)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicW.Count > 1)
            {
                foreach (var item in dicW)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicX.Count > 1)
            {
                foreach (var item in dicX)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicY.Count > 1)
            {
                foreach (var item in dicY)
                {
                    tlist.Add(item.Value);
                }
            }
            if (dicZ.Count > 1)
            {
                foreach (var item in dicZ)
                {
                    tlist.Add(item.Value);
                }
            }
            // The '#' bucket is appended last, after Z.
            if (dicOther.Count > 1)
            {
                foreach (var item in dicOther)
                {
                    tlist.Add(item.Value);
                }
            }
            // A new list object is assigned on each call, so the ShowType value changes and
            // anything bound to it sees the rebuilt list.
            ShowType = tlist;
        }

        /// <summary>
        /// 检查首字符是否为英文（A-Z或a-z）
        /// </summary>
        public static bool IsFirstLetterEnglish(string str)
        {
            // A null or empty name counts as not English. GetFirstLetterOrDefault then returns
            // null for it as well.
            if (string.IsNullOrEmpty(str))
                return false;

            char first = str[0];
            // Only ASCII letters count. Accented or full-width letters return false and are then
            // tested as Han characters.
            return (first >= 'A' && first <= 'Z') || (first >= 'a' && first <= 'z');
        }

        /// <summary>
        /// 判断是否汉字
        /// </summary>
        private static bool IsChineseChar(char c)
        {
            // Tests one UTF-16 code unit against three CJK ideograph blocks. Ideographs outside
            // the Basic Multilingual Plane arrive as surrogate halves, fall outside every range,
            // and end up in the '#' bucket.
            return (c >= 0x3400 && c <= 0x4DBF) ||  // 扩展A
                   (c >= 0x4E00 && c <= 0x9FFF) ||  // 基本汉字
                   (c >= 0xF900 && c <= 0xFAFF);    // 兼容
        }

        /// <summary>
        /// 获取首字母
        /// </summary>
        private static string GetFirstLetterOrDefault(string str)
        {
            // Returns a one-letter uppercase string or null. Null means "no letter", and Init maps
            // it through the empty string to the '#' bucket.
            if (string.IsNullOrEmpty(str))
                return null;

            char first = str[0];
            if (!IsChineseChar(first))
                return null;

            // A Han character can have several readings, and only the first one returned is used,
            // so the character is filed under that reading's initial.
            string[] pinyins = Pinyin4Net.GetPinyin(first);
            string pinyin = pinyins?.FirstOrDefault();
            // A missing or empty reading also yields null rather than failing on index 0.
            if (string.IsNullOrEmpty(pinyin))
                return null;

            // 取拼音第一个字母并转大写（不区分大小写匹配，统一用大写）
            char letter = pinyin.ToUpperInvariant()[0];
            // The letter is uppercased so it matches the uppercase cases in AddDicToinary's
            // switch.
            return letter.ToString();
        }

        /// <summary>
        /// Routes an entry to the bucket named by first; any string other than A to Z, including
        /// the empty string, goes to dicOther. When a name is already a key, the entry is stored
        /// under the name plus a new Guid string so both survive. Example: two entries named Apple
        /// get the keys Apple and Apple followed by 36 Guid characters. An entry named exactly the
        /// letter collides with the header key and also takes the Guid path. Name must be non-null
        /// because it is the key.
        /// </summary>
        private void AddDicToinary(string first,CoolType type)
        {
            switch (first)
            {
                case "A":
                    if (!dicA.ContainsKey(type.Name))
                        dicA.Add(type.Name, type);
                    else
                        dicA.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "B":
                    if (!dicB.ContainsKey(type.Name))
                        dicB.Add(type.Name, type);
                    else
                        dicB.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "C":
                    if (!dicC.ContainsKey(type.Name))
                        dicC.Add(type.Name, type);
                    else
                        dicC.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "D":
                    if (!dicD.ContainsKey(type.Name))
                        dicD.Add(type.Name, type);
                    else
                        dicD.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "E":
                    if (!dicE.ContainsKey(type.Name))
                        dicE.Add(type.Name, type);
                    else
                        dicE.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "F":
                    if (!dicF.ContainsKey(type.Name))
                        dicF.Add(type.Name, type);
                    else
                        dicF.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "G":
                    if (!dicG.ContainsKey(type.Name))
                        dicG.Add(type.Name, type);
                    else
                        dicG.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "H":
                    if (!dicH.ContainsKey(type.Name))
                        dicH.Add(type.Name, type);
                    else
                        dicH.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "I":
                    if (!dicI.ContainsKey(type.Name))
                        dicI.Add(type.Name, type);
                    else
                        dicI.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "J":
                    if (!dicJ.ContainsKey(type.Name))
                        dicJ.Add(type.Name, type);
                    else
                        dicJ.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "K":
                    if (!dicK.ContainsKey(type.Name))
                        dicK.Add(type.Name, type);
                    else
                        dicK.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "L":
                    if (!dicL.ContainsKey(type.Name))
                        dicL.Add(type.Name, type);
                    else
                        dicL.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "M":
                    if (!dicM.ContainsKey(type.Name))
                        dicM.Add(type.Name, type);
                    else
                        dicM.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "N":
                    if (!dicN.ContainsKey(type.Name))
                        dicN.Add(type.Name, type);
                    else
                        dicN.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "O":
                    if (!dicO.ContainsKey(type.Name))
                        dicO.Add(type.Name, type);
                    else
                        dicO.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "P":
                    if (!dicP.ContainsKey(type.Name))
                        dicP.Add(type.Name, type);
                    else
                        dicP.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "Q":
                    if (!dicQ.ContainsKey(type.Name))
                        dicQ.Add(type.Name, type);
                    else
                        dicQ.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "R":
                    if (!dicR.ContainsKey(type.Name))
                        dicR.Add(type.Name, type);
                    else
                        dicR.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "S":
                    if (!dicS.ContainsKey(type.Name))
                        dicS.Add(type.Name, type);
                    else
                        dicS.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "T":
                    if (!dicT.ContainsKey(type.Name))
                        dicT.Add(type.Name, type);
                    else
                        dicT.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "U":
                    if (!dicU.ContainsKey(type.Name))
                        dicU.Add(type.Name, type);
                    else
                        dicU.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "V":
                    if (!dicV.ContainsKey(type.Name))
                        dicV.Add(type.Name, type);
                    else
                        dicV.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "W":
                    if (!dicW.ContainsKey(type.Name))
                        dicW.Add(type.Name, type);
                    else
                        dicW.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "X":
                    if (!dicX.ContainsKey(type.Name))
                        dicX.Add(type.Name, type);
                    else
                        dicX.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "Y":
                    if (!dicY.ContainsKey(type.Name))
                        dicY.Add(type.Name, type);
                    else
                        dicY.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
                case "Z":
                    if (!dicZ.ContainsKey(type.Name))
                        dicZ.Add(type.Name, type);
                    else
                        dicZ.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break; 
                // Reached by the empty string from names with no usable initial and by any first
                // string outside A to Z.
                default:
                    if (!dicOther.ContainsKey(type.Name))
                        dicOther.Add(type.Name, type);
                    else
                        dicOther.Add(type.Name + Guid.NewGuid().ToString(), type);
                    break;
            }
        }

        /// <summary>
        /// Shows the floating border with the pressed TextBlock's text and moves it down to the
        /// pointer's Y, measured from this control's top. The sender must be a TextBlock.
        /// </summary>
        private void Mouse_Down(object sender, MouseButtonEventArgs e)
        {
            var tb = sender as TextBlock;
            text.Text = tb.Text;
            border.Visibility = Visibility.Visible;
            Point currentPosition = Mouse.GetPosition(this);
            border.Margin = new Thickness(0, currentPosition.Y, 0, 0);
        }

        /// <summary>
        /// Jumps to the header whose Name equals the released TextBlock's text. Title == true stops
        /// a real entry with the same name from being chosen. The header's index in ShowType is
        /// reused as an index into aToZListBox.Items, which is correct only if the list box shows
        /// ShowType in the same order.
        /// </summary>
        private void Mouse_Up(object sender, MouseButtonEventArgs e)
        {

            var textblock = sender as TextBlock;
            var getType = ShowType.FirstOrDefault(t => t.Name == textblock.Text.ToString() && t.Title == true);
            var index = ShowType.IndexOf(getType);
            // -1 means that letter's bucket had no entries, so Init emitted no header for it.
            if (index == -1)
                return;
            var itemToScroll = aToZListBox.Items[index] as CoolType;
            if (itemToScroll != null)
            {
                // 滚动到该项（使其在 ListBox 的可视区域内）
                aToZListBox.ScrollIntoView(itemToScroll);

                // 通过获取 ScrollViewer 手动设置垂直偏移量，将该项滚动到视口顶部
                // 注意：必须用 Dispatcher 调用，确保容器已生成并布局完成
                Dispatcher.BeginInvoke(() =>
                {
                    var scrollViewer = FindVisualChild<ScrollViewer>(aToZListBox);
                    if (scrollViewer != null)
                    {
                        // 获取该项在 ScrollViewer 坐标系中的位置
                        UIElement container = aToZListBox.ItemContainerGenerator.ContainerFromItem(itemToScroll) as UIElement;
                        // ContainerFromItem gives null when no container exists for the item, and
                        // then the scroll stays where ScrollIntoView left it. Otherwise the item's
                        // Y offset from the list box top is added to the current offset. Example:
                        // at offset 120 with the item 40 below the top, the scroll goes to 160,
                        // which puts the item at the top.
                        if (container != null)
                        {
                            // 将项的坐标转换为相对于 ScrollViewer 的坐标
                            Point itemPosition = container.TranslatePoint(new Point(0, 0), aToZListBox);
                            // 调整 ScrollViewer 的垂直偏移量，使得该项位于顶部
                            scrollViewer.ScrollToVerticalOffset(itemPosition.Y + scrollViewer.VerticalOffset);
                        }
                    }
                }, System.Windows.Threading.DispatcherPriority.Loaded);
            }
            // The bubble is hidden as soon as the scroll is queued, before the queued adjustment
            // runs.
            border.Visibility = Visibility.Collapsed;

        }

        // 辅助方法：查找指定类型的子元素
        private T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            // Searches depth-first, testing each child before its own subtree, and returns the
            // first match, so for aToZListBox it yields the first ScrollViewer met in that order.
            // Returns null when no descendant is a T.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T result)
                    return result;
                var childOfChild = FindVisualChild<T>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }

        /// <summary>
        /// Passes the clicked entry's Id to SelectedCommand. The sender's DataContext must be a
        /// CoolType and SelectedCommand must be set. This method does not set SelectedItem.
        /// </summary>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CoolType type = (sender as TextBlock).DataContext as CoolType;
            SelectedCommand.Execute(type.Id);
        }
        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            // Reacts only while the left button is held, so dragging across TextBlocks moves the
            // bubble and updates its text, while plain hovering does nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                border.Visibility = Visibility.Visible;

                var tb = sender as TextBlock;
                text.Text = tb.Text;
                Point currentPosition = Mouse.GetPosition(this);
                border.Margin = new Thickness(0, currentPosition.Y, 0, 0);
            }
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hides the bubble whenever the pointer leaves a TextBlock, so during a drag it
            // disappears between TextBlocks until MouseEnter shows it again.
            border.Visibility = Visibility.Collapsed;
        }

        private void ScrollViewer_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // Marking the event handled stops WPF's default feedback, which shifts the window when
            // a touch pan reaches the end of the scroll range.
            e.Handled = true;
        }

        private void TextBlock_TouchUp(object sender, TouchEventArgs e)
        {
            // Hides the bubble when a touch lifts, matching what Mouse_Up does after a jump.
            border.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
}
