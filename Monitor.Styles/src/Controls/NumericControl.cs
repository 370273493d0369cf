namespace Monitor.Styles.Controls
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    using Monitor.Styles.Global;

    /// <summary>
    /// The numeric control.
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_ButtonUp", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_ButtonDown", Type = typeof(ButtonBase))]
    public class NumericControl : Control
    {
        /// <summary>
        /// The m_ regex.
        /// </summary>
        private Regex regex = new Regex("^(-?)[0-9]*$");

        /// <summary>
        /// The unit text property.
        /// </summary>
        public static readonly DependencyProperty UnitTextProperty =
            DependencyProperty.Register("UnitText", typeof(string), typeof(NumericControl), new PropertyMetadata(null));

        /// <summary>
        /// The max value property.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register(
                "MaxValue", 
                typeof(double), 
                typeof(NumericControl), 
                new FrameworkPropertyMetadata(65535.0, maxValueChangedCallback, coerceMaxValueCallback));

        /// <summary>
        /// The min value property.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register(
                "MinValue", 
                typeof(double), 
                typeof(NumericControl), 
                new FrameworkPropertyMetadata(0.0, minValueChangedCallback, coerceMinValueCallback));

        /// <summary>
        /// The increment property.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register(
                "Increment", typeof(double), typeof(NumericControl), new FrameworkPropertyMetadata(1.0, null, coerceIncrementCallback));

        /// <summary>
        /// The value property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                "Value", typeof(double), typeof(NumericControl), new FrameworkPropertyMetadata(0.0, valueChangedCallback));

        /// <summary>
        /// The value change command property.
        /// </summary>
        public static readonly DependencyProperty ValueChangeCommandProperty =
            DependencyProperty.Register(
                "ValueChangeCommand", typeof(ICommand), typeof(NumericControl), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the unit text.
        /// </summary>
        public string UnitText
        {
            get
            {
                return (string)this.GetValue(UnitTextProperty);
            }

            set
            {
                this.SetValue(UnitTextProperty, value);
            }
        }

        /// <summary>
        /// Override this from OnApplyTemplate() and register event handler with UI component like: Button
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Template parts are optional; each handler is attached only if its part exists.
            // Without PART_TextBox, the placeholder TextBox created at construction stays in use,
            // so the text-based paths still run without touching visible UI.
            var part_textBox = this.GetTemplateChild("PART_TextBox") as TextBox;
            if (part_textBox != null)
            {
                PART_TextBox = part_textBox;
                PART_TextBox.PreviewKeyDown += textBox_PreviewKeyDown;
                PART_TextBox.TextChanged += textBox_TextChanged;
                // Seeds the box from the current Value. The text is not refreshed here when Value
                // changes later.
                PART_TextBox.Text = this.Value.ToString();
            }

            var button = this.GetTemplateChild("PART_ButtonUp") as ButtonBase;
            if (button != null)
            {
                button.Click += buttonUp_Click;
            }

            var button2 = this.GetTemplateChild("PART_ButtonDown") as ButtonBase;
            if (button2 != null)
            {
                button2.Click += buttonDown_Click;
            }
        }

        /// <summary>
        /// Initializes static members of the <see cref="NumericControl"/> class.
        /// </summary>
        static NumericControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(NumericControl), new FrameworkPropertyMetadata(typeof(NumericControl)));
        }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        public double MaxValue
        {
            get
            {
                return (double)this.GetValue(MaxValueProperty);
            }

            set
            {
                this.SetValue(MaxValueProperty, value);
            }
        }

        /// <summary>
        /// The coerce max value callback.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        private static object coerceMaxValueCallback(DependencyObject d, object value)
        {
            // Coercion runs while the old MaxValue is still stored, so reading MaxValue here
            // yields the value before this change. A proposed maximum below MinValue is replaced
            // by that previous maximum; for example, with Min 10, Max 100 and a new Max of 5, the
            // result stays 100.
            var numericControl = (NumericControl)d;
            double maxValue = numericControl.MaxValue;
            double minValue = numericControl.MinValue;

            if (Convert.ToDouble(value) < minValue)
            {
                return maxValue;
            }

            return value;
        }

        /// <summary>
        /// The max value changed callback.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void maxValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var numericControl = (NumericControl)d;
            // Each limit re-coerces the other and Value after a change. ValueProperty registers no
            // coerce callback, so CoerceValue on it re-runs only default handling and does not
            // clamp Value into the new range.
            numericControl.CoerceValue(MinValueProperty);
            numericControl.CoerceValue(ValueProperty);
        }

        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        public double MinValue
        {
            get
            {
                return (double)this.GetValue(MinValueProperty);
            }

            set
            {
                this.SetValue(MinValueProperty, value);
            }
        }

        /// <summary>
        /// The coerce min value callback.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        private static object coerceMinValueCallback(DependencyObject d, object value)
        {
            var numericControl = (NumericControl)d;
            double maxValue = numericControl.MaxValue;
            double minValue = numericControl.MinValue;

            // Mirror of the max rule: a proposed minimum above MaxValue keeps the previous
            // minimum. With Min 0, Max 50 and a new Min of 80, the result stays 0.
            if (Convert.ToDouble(value) > maxValue)
            {
                return minValue;
            }

            return value;
        }

        /// <summary>
        /// The min value changed callback.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void minValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var numericControl = (NumericControl)d;
            numericControl.CoerceValue(MaxValueProperty);
            numericControl.CoerceValue(ValueProperty);
        }

        /// <summary>
        /// Gets or sets the increment.
        /// </summary>
        public double Increment
        {
            get
            {
                return (double)this.GetValue(IncrementProperty);
            }

            set
            {
                this.SetValue(IncrementProperty, value);
            }
        }

        /// <summary>
        /// The coerce increment callback.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        private static object coerceIncrementCallback(DependencyObject d, object value)
        {
            var numericControl = (NumericControl)d;
            // Increment is capped at the width of the range, so one step cannot jump further than
            // Max minus Min. With Min 0 and Max 10, an Increment of 25 becomes 10. This coercion
            // runs only when Increment itself is set, not when the limits change.
            double range = numericControl.MaxValue - numericControl.MinValue;

            if ((double)value > range)
            {
                return range;
            }

            return value;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public double Value
        {
            get
            {
                return (double)this.GetValue(ValueProperty);
            }

            set
            {
                // Out-of-range assignments are dropped silently rather than clamped. A button step
                // that would pass a limit therefore leaves Value where it was; with Max 10, Value
                // 9 and Increment 2, pressing up does nothing.
                if (value >= this.MinValue && value <= this.MaxValue)
                {
                    this.SetValue(ValueProperty, value);
                }
            }
        }

        /// <summary>
        /// The coerce value callback.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        private static object coerceValueCallback(DependencyObject d, object value)
        {
            return null;
        }

        /// <summary>
        /// The value changed callback.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void valueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Assigning Value back re-enters the setter with the value just stored. WPF raises no
            // second change for an equal value, so the command executes once per actual change.
            double newValue = CustomConvert.ToDouble(e.NewValue.ToString());
            var num = (NumericControl)d;
            num.Value = newValue;
            if (num.ValueChangeCommand != null)
            {
                // The command always receives a null parameter; handlers must read Value from the
                // control or its binding.
                num.ValueChangeCommand.Execute(null);
            }
        }

        /// <summary>
        /// 按下向上箭头或者向下箭头需要针对IncrementProperty
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void buttonUp_Click(object sender, RoutedEventArgs e)
        {
            Value += Increment;
            this.PART_TextBox.Text = this.Value.ToString();
        }

        /// <summary>
        /// The button down_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void buttonDown_Click(object sender, RoutedEventArgs e)
        {
            Value -= Increment;
            this.PART_TextBox.Text = this.Value.ToString();
        }

        /// <summary>
        /// 阻止空格键输入
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Blocks the space key, which would otherwise insert a space that the digit pattern
            // rejects.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The text box_ text changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only text made of an optional leading minus and digits is checked further. Text with
            // other characters, such as a decimal point or letters, is left in the box unchanged.
            if (this.regex.IsMatch(this.PART_TextBox.Text))
            {
                // A lone minus is allowed to stand while typing only when negatives are permitted.
                if (this.PART_TextBox.Text == "-" && this.MinValue < 0)
                {
                    return;
                }

                int num = this.PART_TextBox.CaretIndex;
                double val;
                // Text that matches the pattern but does not parse, such as a minus with a zero
                // minimum, has the first change's inserted characters removed. The caret moves
                // back by the same count; with the caret at 3 after inserting 1 character, it ends
                // at 2.
                if (!double.TryParse(this.PART_TextBox.Text, out val))
                {
                    TextChange textChange = e.Changes.FirstOrDefault<TextChange>();
                    this.PART_TextBox.Text = this.PART_TextBox.Text.Remove(textChange.Offset, textChange.AddedLength);
                    this.PART_TextBox.CaretIndex = (num > 0) ? (num - textChange.AddedLength) : 0;
                }
            }
        }

        /// <summary>
        /// The text box_ on lost focus.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        protected void textBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Empty text becomes 0 on losing focus, but Value is left unchanged until Enter or the
            // wheel commits the text.
            if (string.IsNullOrWhiteSpace(this.PART_TextBox.Text))
            {
                this.PART_TextBox.Text = "0";
            }

            base.OnLostFocus(e);
            // Re-arms select-all so the next mouse press on the box selects the whole text instead
            // of placing the caret.
            this.IsSelectAllFlag = true;
        }

        /// <summary>
        /// The p a r t_ text box_ on got focus.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        protected void PART_TextBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            this.PART_TextBox.SelectAll();
            this.IsSelectAllFlag = false;
        }

        /// <summary>
        /// 按一下左键，并且命中焦点，输入框内容全选中，依赖属性： IsSelectAllFlag
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        protected void PART_TextBox_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // On the first press after focus is lost, the control takes focus and swallows the
            // click so the text box's own caret placement does not undo the selection.
            if (this.IsSelectAllFlag)
            {
                base.OnPreviewMouseDown(e);
                Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The on preview mouse wheel.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            object senderObj = e.Source;
            // Handles only wheel events whose source is a NumericControl; the text is stepped,
            // then parsed and committed to Value.
            if (senderObj != null && senderObj is NumericControl objImage)
            {
                // A zero step would make the wheel do nothing, so it is forced to 1; this also
                // changes Increment for the buttons.
                if (this.Increment == 0)
                {
                    this.Increment = 1;
                }

                double current;
                // Unparsable text counts as 0, so the wheel steps from 0.
                double.TryParse(objImage.PART_TextBox.Text, out current);
                if (e.Delta > 0)
                {
                    objImage.PART_TextBox.Text = (current + this.Increment).ToString();
                }
                else
                {
                    objImage.PART_TextBox.Text = (current - this.Increment).ToString();
                }

                // The setter's range check applies, so a result past a limit stays in the box
                // while Value keeps its previous number.
                this.Value = CustomConvert.ToDouble(this.PART_TextBox.Text);
            }
        }

        /// <summary>
        /// The on preview key up.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);

            // 按下Enter键
            if (e.Key == Key.Return)
            {
                // Enter commits the typed text, subject to the same range check as every other
                // Value assignment.
                this.Value = CustomConvert.ToDouble(this.PART_TextBox.Text);
            }
        }

        /// <summary>
        /// Gets or sets the text box.
        /// </summary>
        private TextBox PART_TextBox { get; set; } = new TextBox();

        /// <summary>
        /// Gets or sets the value change command.
        /// </summary>
        public ICommand ValueChangeCommand
        {
            get
            {
                return (ICommand)this.GetValue(ValueChangeCommandProperty);
            }

            set
            {
                this.SetValue(ValueChangeCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is select all flag.
        /// </summary>
        private bool IsSelectAllFlag { get; set; } = true;
    }
}
