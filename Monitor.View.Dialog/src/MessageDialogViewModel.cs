/*
 * View model for a modal message dialog. Callers set DialogType, Content and Button before the
 * window opens. When the view runs the Loaded command, the dialog type is looked up in a static
 * table, and its image and title are fetched as resources. The Confirm and Cancel commands store
 * Yes or No in MessageDlgResult and then close the window passed in as the command parameter.
 */
using Monitor.View.Core;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Monitor.View.Dialog
{
    public class MessageDialogViewModel : ViewModelBase
    {
        private string _title;
        private string _content = "message";
        private MessageDlgButton _button;
        public bool _displayNo;
        /// <summary>
        /// Starts as No, so a window closed without either command reports No.
        /// </summary>
        public MessageDlgResult MessageDlgResult = MessageDlgResult.No;

        public MessageDialogViewModel()
        {
        }

        /// <summary>
        /// Only YesNo changes DisplayNo; any other value leaves it as it was, so this setter never
        /// turns it back to false.
        /// </summary>
        public MessageDlgButton Button
        {
            get { return _button; }
            set
            {
                _button = value;
                if (value == MessageDlgButton.YesNo)
                {
                    DisplayNo = true;
                }
            }
        }

        public string Title
        {
            get { return _title; }
            // Filled only by OnLoaded, from the resource named for the current DialogType.
            private set
            {
                SetProperty(ref _title, value, "Title");
            }
        }

        public bool DisplayNo
        {
            get { return _displayNo; }
            set
            {
                SetProperty(ref _displayNo, value, "DisplayNo");
            }
        }

        public string Content
        {
            get { return _content; }
            set
            {
                SetProperty(ref _content, value, "Content");
            }
        }

        private DialogTypeEnum _dialogType;

        public DialogTypeEnum DialogType
        {
            get { return _dialogType; }
            set
            {
                SetProperty(ref _dialogType, value, "DialogType");
            }
        }

        private string _imagSource;

        public string ImageSource
        {
            get { return _imagSource; }
            set
            {
                SetProperty(ref _imagSource, value, "ImageSource");
            }
        }

        /// <summary>
        /// Maps each dialog type to an image resource key and a title resource key. Any type
        /// without an entry, such as UserDefined, makes the indexer in OnLoaded throw
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<DialogTypeEnum, (string imageKey, string titleKey)> typeMap = new Dictionary<DialogTypeEnum, (string imageKey, string titleKey)>()
        {
            { DialogTypeEnum.Information, ("DialogInformationImage","DialogTitle_Information") },
            { DialogTypeEnum.Warning, ("DialogWarningImage","DialogTitle_Warning") },
            { DialogTypeEnum.Error, ("DialogErrorImage","DialogTitle_Error") }
        };

        private ICommand _loaded;

        public ICommand Loaded
        {
            get
            {
                // Created on first access and cached, so the view always binds the same command
                // instance, which can always execute.
                if (_loaded == null)
                {
                    _loaded = new RelayCommand<object>(OnLoaded, arg => true);

                }

                return _loaded;
            }
        }

        private void OnLoaded(object obj)
        {
            // Reads DialogType once, at load time, so it must be set before the window is shown;
            // changing it later does not update the image or title.
            var item = typeMap[DialogType];

            ImageSource = Monitor.View.Core.ViewModelBase.GetResource(item.imageKey);
            Title = Monitor.View.Core.ViewModelBase.GetResource(item.titleKey);
        }


        public ICommand _confirmCommand;

        public ICommand ConfirmCommand
        {
            get
            {
                if (_confirmCommand == null)
                {
                    _confirmCommand = new RelayCommand<object>(OnConfirm, arg => true);

                }

                return _confirmCommand;
            }
        }

        public ICommand _cancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand<object>(OnCancel, arg => true);

                }

                return _cancelCommand;
            }
        }

        private void OnConfirm(object obj)
        {
            // The result is stored before Close, so it is already in place when ShowDialog returns
            // to the caller; if obj is not a Window, the result is still stored but nothing
            // closes.
            MessageDlgResult = MessageDlgResult.Yes;
           (obj as Window)?.Close();
        }

        private void OnCancel(object obj)
        {
            MessageDlgResult = MessageDlgResult.No;
            (obj as Window)?.Close();
        }

    }
}
