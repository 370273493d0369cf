/*
 * Base class for view models. It raises PropertyChanged when a setter stores a changed value,
 * resolves services through the shared ViewContext, and looks up localized strings in the
 * application resources. Subclasses write their backing fields through SetProperty, which
 * compares, stores and then notifies, in that order.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;

namespace Monitor.View.Core
{
    /// <summary>
    /// 视图模型基类：属性变更通知、服务获取、多语言资源
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ViewModelBase()
        {
            // The virtual Initilize runs from the base constructor. An override therefore runs
            // before the body of the derived constructor.
            Initilize();
        }

        /// <summary>
        /// 界面线程的调度器
        /// </summary>
        public Dispatcher Dispatcher
        {
            // Falls back to the current thread's dispatcher when there is no running Application.
            get { return Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher; }
        }

        /// <summary>
        /// 初始化，构造时调用
        /// </summary>
        public virtual void Initilize()
        {
        }

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // An equal value returns false and raises no event, so setting the same value twice
            // sends only one notification.
            if (Equals(storage, value))
            {
                return false;
            }
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> propertyExpression)
        {
            return SetProperty(ref storage, value, GetPropertyName(propertyExpression));
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            OnPropertyChanged(GetPropertyName(propertyExpression));
        }

        private static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            // The lambda body must be a member access such as () => Name. Any other form fails at
            // the cast.
            return ((MemberExpression)propertyExpression.Body).Member.Name;
        }

        /// <summary>
        /// 从IOC容器获取服务
        /// </summary>
        public T GetService<T>()
        {
            return ViewContext.IocContext.GetService<T>();
        }

        /// <summary>
        /// 从程序资源（多语言字典）获取字符串，没有时为null
        /// </summary>
        public static string GetResource(string key)
        {
            // Gives null when the key is missing, when the resource is not a string, or when there
            // is no Application.
            return Application.Current?.TryFindResource(key) as string;
        }

        /// <summary>
        /// 从程序资源获取字符串，没有时用默认值
        /// </summary>
        public string GetResource(string key, string defaultValue)
        {
            return GetResource(key) ?? defaultValue;
        }
    }
}
