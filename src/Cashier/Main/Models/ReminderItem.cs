/*
 * Represents one reminder message for binding, with an identifier, title, text and ReminderType.
 * Each setter first compares with the current value and raises a change notification only on a
 * real change, using ordinal comparison for strings.
 */
using System;

namespace Cashier.Main.Models
{
    public class ReminderItem : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// The field is named like the System.Guid type, which is why the initializer spells out
        /// System.Guid. Every new item starts with a fresh unique id that the Id setter may
        /// replace.
        /// </summary>
        private string Guid = System.Guid.NewGuid().ToString();
        public string Id { get => Guid;
            set
            {
                if (string.Equals(Guid, value, StringComparison.Ordinal))
                {
                    return;
                }
                Guid = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        private string _title;

        public string Title
        {
            get { return _title; }
            set {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref _title, value); }
        }

        private string _content;

        public string Content
        {
            get { return _content; }
            set { 
                if (string.Equals(_content, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref _content, value); 
            }
        }

        private ReminderType _messageType;

        public ReminderType MessageType
        {
            get { return _messageType; }
            set { 
                if (_messageType == value)
                {
                    return;
                }
                _messageType = value;
                OnPropertyChanged(nameof(MessageType));
            }
        }

    }
}
