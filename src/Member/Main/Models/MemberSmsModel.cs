/*
 * Bindable SMS view state: whether to send an SMS, the remaining count, and the brush that colours
 * that count. Each setter goes through Prism's SetProperty, which raises change notification only
 * when the new value differs.
 */
using Prism.Mvvm;
using System.Windows.Media;

namespace Member.Main.Models
{
    public class MemberSmsModel : BindableBase
    {
        private bool _isSendSms = true;
        public bool IsSendSms
        {
            get { return _isSendSms; }
            set { SetProperty(ref _isSendSms, value); }
        }

        /// <summary>
        /// Starts as the same grey (#666666) that MemberService.GetQuerySmsCount uses for a normal
        /// count.
        /// </summary>
        private Brush _smsNumForeground = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#666666")));
        public Brush SmsNumForeground
        {
            get { return _smsNumForeground; }
            set { SetProperty(ref _smsNumForeground, value); }
        }

        private int _smsCount = 0;
        public int SmsCount
        {
            get { return _smsCount; }
            set { SetProperty(ref _smsCount, value); }
        }

    }
}
