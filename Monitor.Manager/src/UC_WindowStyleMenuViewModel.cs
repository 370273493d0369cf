/*
 * Supplies the data for the window menu: a left menu that starts empty and a right menu of
 * ButtonOption items, each with a resource key, an icon path and a command. The commands act on
 * the window hosting the clicked button, which arrives as the command parameter, and minimize,
 * maximize, restore or close it or open the configuration dialog. Maximize and Restore share one
 * place by swapping visibility, so as long as only these handlers change them, one of the two is
 * shown at a time. Closing ends the process, and closing the configuration dialog raises
 * SetCofigEvent.
 */
using Microsoft.Win32;
using Monitor.View.Configure;
using Monitor.View.Core;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Monitor.View.Dialog;

namespace Monitor.Manager
{
    public class UC_WindowStyleMenuViewModel : ViewModelBase
    {
        public UC_WindowStyleMenuViewModel()
        {
            Initilize();
        }

        private void Initilize()
        {
            LeftMenu = new ObservableCollection<ButtonOption>() { };
            // Restore starts collapsed and Maximize visible; the maximize and restore handlers
            // find these two items with Single on their ResourceKey, so each of those keys must
            // occur exactly once in RightMenu.
            RightMenu = new ObservableCollection<ButtonOption>()
            {
                new ButtonOption(){ResourceKey="SetConfigure",Command=ConfigClick,ImageResource="/Monitor.Styles;component/Images/Icon/btn_menu_normal.png"},
                new ButtonOption(){ResourceKey="Minimize",Command=MinimizeClick,ImageResource="/Monitor.Styles;component/Images/Icon/btn_minimum_normal.png"},
                new ButtonOption(){ResourceKey="Restore",Command=RestoreClick,Visibility=Visibility.Collapsed,ImageResource="/Monitor.Styles;component/Images/Icon/btn_maximization_normal.png"},
                new ButtonOption(){ResourceKey="Maximize",Command=MaximizeClick,ImageResource="/Monitor.Styles;component/Images/Icon/btn_maximization_normal.png"},
                new ButtonOption(){ResourceKey="Close",Command=CloseClick,ImageResource="/Monitor.Styles;component/Images/Icon/btn_close_normal.png"},
            };
        }

        private ObservableCollection<ButtonOption> _leftMenu;

        public ObservableCollection<ButtonOption> LeftMenu
        {
            get { return this._leftMenu; }
            set
            {
                this.SetProperty(ref this._leftMenu, value, () => LeftMenu);
            }
        }
        private ObservableCollection<ButtonOption> _rightMenu;

        public ObservableCollection<ButtonOption> RightMenu
        {
            get { return this._rightMenu; }
            set
            {
                this.SetProperty(ref this._rightMenu, value, () => RightMenu);
            }
        }

        /// <summary>
        /// Each read builds a new RelayCommand whose can-execute always returns true; the parameter
        /// must be the clicked Button, which the handler casts to find its window.
        /// </summary>
        public ICommand RestoreClick
        {
            get
            {
                return new RelayCommand<object>(this.OnRestoreClick, (arg) => { return true; });
            }
        }

        public ICommand ConfigClick
        {
            get
            {
                return new RelayCommand<object>(this.OnSetBtnClicked, (arg) => { return true; });
            }
        }

        public ICommand MinimizeClick
        {
            get
            {
                return new RelayCommand<object>(this.OnMinimizeClick, (arg) => { return true; });
            }
        }

        public ICommand MaximizeClick
        {
            get
            {
                return new RelayCommand<object>(this.OnMaximizeClick, (arg) => { return true; });
            }
        }

        public ICommand CloseClick
        {
            get
            {
                return new RelayCommand<object>(this.OnCloseClick, (arg) => { return true; });
            }
        }

        public void OnRestoreClick(object obj)
        {
            this.RightMenu.Single((btn) => btn.ResourceKey == "Maximize").Visibility = Visibility.Visible;
            this.RightMenu.Single((btn) => btn.ResourceKey == "Restore").Visibility = Visibility.Collapsed;
            // Visibility is swapped before the window is restored, so the menu reflects the new
            // state.
            SystemCommands.RestoreWindow(Window.GetWindow((Button)obj));
        }

        public void OnMinimizeClick(object obj)
        {
            SystemCommands.MinimizeWindow(Window.GetWindow((Button)obj));
        }
        public void OnMaximizeClick(object obj)
        {
            this.RightMenu.Single((btn) => btn.ResourceKey == "Maximize").Visibility = Visibility.Collapsed;
            this.RightMenu.Single((btn) => btn.ResourceKey == "Restore").Visibility = Visibility.Visible;
            SystemCommands.MaximizeWindow(Window.GetWindow((Button)obj));
        }

        public void OnCloseClick(object obj)
        {
            SystemCommands.CloseWindow(Window.GetWindow((Button)obj));
            // Exit(0) ends the whole process with code 0 right after the close request, even if
            // other windows or foreground threads remain.
            Environment.Exit(0);
        }

        public ICommand ButtonClicked
        {
            get
            {
                return new RelayCommand<object>(this.OnButtonClicked, (arg) => { return true; });
            }
        }

        public void OnButtonClicked(object obj)
        {
            // The parameter must be a string or null; any other type makes the cast throw.
            NovaMessageBox.Show((string)obj, DialogTypeEnum.OK);
        }

        public ICommand MouseDown
        {
            get
            {
                return new RelayCommand<object>(this.OnMouseDown, (arg) => { return true; });
            }
        }

        public void OnMouseDown(object obj)
        {
            NovaMessageBox.Show((string)obj, DialogTypeEnum.OK);
        }

        /// <summary>
        /// Runs the same handler as ConfigClick.
        /// </summary>
        public ICommand SetBtnClicked
        {
            get
            {
                return new RelayCommand<object>(this.OnSetBtnClicked, (arg) => { return true; });
            }
        }
        public void OnSetBtnClicked(object obj)
        {

            var view = new ConfigureWindow() as Window;
            // With the main window as owner, the dialog opens centred over it.
            view.Owner = Application.Current.MainWindow;
            view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // ShowDialog blocks until the configuration window closes, so SetCofigEvent is raised
            // only afterwards, however the window was closed.
            view.ShowDialog();

            // The event is null when nothing has subscribed.
            if (this.SetCofigEvent != null)
            {
                this.SetCofigEvent();
            }
        }

        public delegate void SetCofigHandle();
        public event SetCofigHandle SetCofigEvent;
    }
    /// <summary>
    /// Only Visibility raises a change notification; changes to ResourceKey, Command or
    /// ImageResource after binding do not reach the view.
    /// </summary>
    public class ButtonOption : ViewModelBase
    {
        public string ResourceKey { get; set; }
        public ICommand Command { get; set; }
        public string ImageResource { get; set; }
        /// <summary>
        /// Items are visible unless set otherwise, as Restore is in the right menu.
        /// </summary>
        private Visibility visibility = Visibility.Visible;
        public Visibility Visibility
        {
            get
            {
                return this.visibility;
            }
            set
            {
                this.visibility = value;
                this.OnPropertyChanged(() => this.Visibility);
            }
        }
    }
}
