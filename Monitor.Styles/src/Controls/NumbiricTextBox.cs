/*
 * A TextBox that accepts only numeric text, optionally negative, and holds it between MinValue and
 * MaxValue. Input is filtered in layers. OnPreviewTextInput rejects characters outside the allowed
 * set. TextBoxPasting rejects pasted text that doesn't fully match the pattern. OnTextChanged
 * repairs stray minus signs and extra points while focused, then clamps the value to the range.
 * The regex and regexChar pair is chosen in OnInitialized from CanNegative and shared by every
 * check. The first click into the box selects all of its text, and the Up and Down arrows step
 * integer values by Wheelstep.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Monitor.Styles.Global;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Monitor.Styles.Controls
{
    /// <summary>
    /// 自定义数字输入框
    /// </summary>
    public class NumbiricTextBox : TextBox
    {
        // 是否可输入负数
        public static readonly DependencyProperty CanNegativeProperty =
         DependencyProperty.Register("CanNegative", typeof(bool), typeof(NumbiricTextBox), new PropertyMetadata(false));

        // 最大值
        public static readonly DependencyProperty MaxValueProperty =
        DependencyProperty.Register("MaxValue", typeof(double), typeof(NumbiricTextBox), new PropertyMetadata(65535d, new PropertyChangedCallback(maxValueChanged)));

        // 最小值
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof(double), typeof(NumbiricTextBox), new PropertyMetadata(-65535d, new PropertyChangedCallback(minValueChanged)));

        // 是否是全选状态
        private bool IsSelectAllFlag = true;
        // 匹配正则表达式
        // 匹配是数字正则
        private readonly Regex numberCharRegex = new Regex("^[0-9\\.]$");
        // 匹配可以负数数字正则
        private readonly Regex negtiveNumberCharRegex = new Regex("^[0-9\\.-]$");
        // 匹配是数字正则
        private readonly Regex numberRegex = new Regex("^[0-9]*(\\.\\d+)?$");
        // 匹配可以负数数字正则
        private readonly Regex negtiveNumberRegex = new Regex("^(-?)[0-9]*(\\.\\d+)?$");
        /// <summary>
        /// Whole-text pattern used by arrow stepping, OnTextChanged and pasting. It matches the
        /// empty string, so an empty box counts as valid.
        /// </summary>
        private Regex regex;
        /// <summary>
        /// Single-character pattern used by OnPreviewTextInput. It doesn't check where a '.' or '-'
        /// lands, which leaves that to OnTextChanged.
        /// </summary>
        private Regex regexChar;

        /// <summary>
        /// Step for the Up and Down arrow keys; if left null it becomes 1 on the first arrow press.
        /// </summary>
        public int? Wheelstep { get; set; }

        /// <summary>
        /// Numbirictextbox
        /// </summary>
        public NumbiricTextBox()
        {
            // Disables the input method editor for this box.
            this.SetValue(InputMethod.IsInputMethodEnabledProperty, false);
            // 校验粘贴内容
            DataObject.AddPastingHandler(this, TextBoxPasting);

            // Non-negative patterns apply until OnInitialized reads CanNegative, so a paste made
            // before then is checked against these.
            regex = numberRegex;
            regexChar = numberCharRegex;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // CanNegative is read only here, after XAML has set the properties; changing it later
            // keeps the patterns chosen now.
            if (this.CanNegative)
            {
                regex = negtiveNumberRegex;
                regexChar = negtiveNumberCharRegex;
            }
            else
            {
                regex = numberRegex;
                regexChar = numberCharRegex;
            }
        }

        /// <summary>
        /// 是否可输入负数
        /// </summary>
        public bool CanNegative
        {
            get { return (bool)this.GetValue(CanNegativeProperty); }
            set { this.SetValue(CanNegativeProperty, value); }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxValue
        {
            get { return (double)this.GetValue(MaxValueProperty); }
            set { this.SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Keeps MaxValue at least MinValue: setting MaxValue to 5 while MinValue is 10 resets it
        /// to 10. That reset re-enters this callback, where the check fails and nothing more
        /// happens.
        /// </summary>
        private static void maxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var numbiricTextBox = (NumbiricTextBox)d;
            if (numbiricTextBox.MaxValue < numbiricTextBox.MinValue)
            {
                numbiricTextBox.MaxValue = numbiricTextBox.MinValue;
            }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public double MinValue
        {
            get { return (double)this.GetValue(MinValueProperty); }
            set { this.SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Mirror of maxValueChanged: a MinValue above MaxValue is pulled down to MaxValue.
        /// </summary>
        private static void minValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var numbiricTextBox = (NumbiricTextBox)d;
            if (numbiricTextBox.MinValue > numbiricTextBox.MaxValue)
            {
                numbiricTextBox.MinValue = numbiricTextBox.MaxValue;
            }
        }

        /// <summary>
        /// Each text input must be exactly one allowed character, or the whole input is rejected.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // 取消特殊字符，非数字
            e.Handled = !regexChar.IsMatch(e.Text);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Arrow keys step the value only when the whole text is valid and parses as an Int32.
            // With Wheelstep 2, "5" plus Up gives "7", while "2.5" fails TryParse and stays as it
            // is. The new text then passes through OnTextChanged, which clamps it to the range.
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                if (!regex.IsMatch(this.Text))
                {
                    return;
                }
                e.Handled = !regex.IsMatch(this.Text);

                var source = e.Source;

                if (source != null && source is NumbiricTextBox)
                {
                    NumbiricTextBox numberTextbox = source as NumbiricTextBox;

                    if (Wheelstep is null) Wheelstep = 1;
                    int current;
                    if (!Int32.TryParse(numberTextbox.Text, out current))
                    {
                        return;
                    }
                    if (e.Key == Key.Up)
                    {
                        numberTextbox.Text = (current + Wheelstep).ToString();
                    }
                    else if (e.Key == Key.Down)
                    {
                        numberTextbox.Text = (current - Wheelstep).ToString();
                    }
                }
            }
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
        }

        /// <summary>
        /// 输入框值向上调节命令
        /// </summary>
        public ICommand UpCommand => new DelegateCommand<object>(OnUpCommand, arg => true);

        private void OnUpCommand(object obj)
        {
        }

        /// <summary>
        /// 输入框值向下调节命令
        /// </summary>
        public ICommand DownCommand => new DelegateCommand<object>(OnDownCommand, arg => true);

        private void OnDownCommand(object obj)
        {
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // A blank box becomes "0" on leaving, and that assignment runs the clamping in
            // OnTextChanged: with MinValue 10 the text ends as "10".
            if (String.IsNullOrWhiteSpace(Text))
            {
                Text = "0";
            }
            // Re-arms select-all for the next click into the box.
            IsSelectAllFlag = true;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Selecting all on focus lets the first keystroke replace the whole value.
            SelectAll();
            IsSelectAllFlag = false;
        }

        /// <summary>
        /// While the box is unfocused, the press focuses it and is marked handled, so the caret
        /// isn't placed at the click point and the selection made by OnGotFocus stays. Once the box
        /// is focused, the event is left unhandled here.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (IsSelectAllFlag)
            {
                base.OnPreviewMouseDown(e);
                Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs on every change, including the ones made by its own Text assignments, each of which
        /// re-enters this method before the current call continues.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            decimal d = -1;

            // Invalid text is repaired only while focused. Empty text matches the pattern, so
            // First() below always sees a character. After repair the method returns without
            // clamping, so an intermediate entry such as "1." is kept as typed.
            if (!regex.IsMatch(Text) && this.IsFocused)
            {
                // A leading '-' is kept and every other '-' is removed, so "-1-2" becomes "-12";
                // without a leading minus, all of them are stripped.
                if (Text.First() == '-')
                {
                    Text = "-" + Text.Substring(1).Replace("-", "");
                }
                else
                {
                    Text = Text.Replace("-", "");
                }

                if (Text.Contains('.'))
                {
                    // A leading point drops every point, so ".5.1" becomes "51".
                    if (Text.StartsWith(".")) // 以小数点开始
                    {
                        Text = Text.Replace(".", string.Empty);
                    }
                    else
                    {
                        // Otherwise the first point stays and later ones go, so "1.2.3" becomes
                        // "1.23".
                        Text = Text.Substring(0, Text.IndexOf('.')) + "." + Text.Substring(Text.IndexOf('.'), (Text.Length - Text.IndexOf('.'))).Replace(".", string.Empty);
                    }
                }
                // Moves the caret to the end so typing continues after the repaired text.
                SelectionStart = Text.Length;
                return;
            }

            // A lone "-" is let through unclamped when negatives are within range, so the user can
            // go on typing digits.
            if (Text == "-" && MinValue < 0)
            {
                return;
            }
            // base.OnTextChanged raises the TextChanged event, so subscribers see only text that
            // got past the repair and lone-minus cases.
            base.OnTextChanged(e);

            if (String.IsNullOrWhiteSpace(Text))
            {
                // Blank text becomes MinValue, so clearing the box shows "-65535" at once with the
                // default range.
                Text = MinValue.ToString();
            }
            Text = Text.Replace(" ", ""); // 去除空格
            // Out-of-range values snap to the nearest bound: with the default MaxValue of 65535,
            // typing "70000" leaves "65535".
            if (CustomConvert.ToDouble(Text) > MaxValue)
            {
                Text = MaxValue.ToString();
            }
            else if (CustomConvert.ToDouble(Text) < MinValue)
            {
                Text = MinValue.ToString();
            }

            // 判断是否为数字，且为0
            if (Decimal.TryParse(Text, out d))
            {
                // A zero value only gets its caret moved to the end.
                if (d == Decimal.Zero)
                {
                    SelectionStart = Text.Length;
                    return;
                }
            }
        }

        /// <summary>
        /// A paste must be string data whose whole text matches the current pattern; anything else,
        /// including non-text data, is cancelled. Matching text is still clamped afterwards by
        /// OnTextChanged.
        /// </summary>
        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string textData = (string)e.DataObject.GetData(typeof(string));
                if (!regex.IsMatch(textData))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
    }
}
