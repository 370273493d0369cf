/*
 * Holds voltage readings with a parallel list of alarm levels, and overloads ==, !=, > and <
 * against a bool or a number so a whole set can be compared at once. Each operator first pads
 * AlarmLevels with Normal until it is as long as VoltageValues, then marks each offending index as
 * Warning, and answers by looking for any Warning. AlarmLevels is shared state written by every
 * comparison; entries only ever move to Warning, so a flag raised by one operator stays visible to
 * every later operator on the same instance.
 */
namespace Monitor.BLL.Common
{
    using System.Collections.Generic;
    using System.Linq;

    public class MonitorVoltages
    {
        /// <summary>
        /// A null or empty list makes every operator return false without touching AlarmLevels.
        /// </summary>
        public List<VoltageValue> VoltageValues { get; set; }

        /// <summary>
        /// Index i holds the level for VoltageValues[i]; it may start null or shorter than
        /// VoltageValues, and the operators create or grow it on demand.
        /// </summary>
        public List<AlarmConfig.AlarmLevel> AlarmLevels { get; set; }

        public MonitorVoltages()
        {
            this.VoltageValues = new List<VoltageValue>();
            this.AlarmLevels = new List<AlarmConfig.AlarmLevel>();
        }

        #region 重载

        #region Bool

        /// <summary>
        /// With true it returns true only when no level is Warning, with false only when some level
        /// is. Example: readings [valid, invalid] and empty levels become [Normal, Warning], so ==
        /// true gives false and == false gives true. v1 must not be null, as it is read at once.
        /// </summary>
        public static bool operator ==(MonitorVoltages v1, bool isvalid)
        {
            if (v1.VoltageValues == null || v1.VoltageValues.Count == 0)
            {
                return false;
            }

            // Padding and marking cover every index before the answer, so the result also counts
            // Warnings left by earlier > or < calls.
            for (int i = 0; i < v1.VoltageValues.Count; i++)
            {
                if (v1.AlarmLevels == null)
                {
                    v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();
                }

                // Adds at most one Normal per index; extra trailing entries already in the list
                // are kept and still count in the final Any.
                if (v1.AlarmLevels.Count < i + 1)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                }

                // Invalid readings are marked Warning, but a valid one is never reset to Normal.
                if (!v1.VoltageValues[i].IsValid)
                {
                    v1.AlarmLevels[i] = AlarmConfig.AlarmLevel.Warning;
                }
            }

            if (!isvalid)
            {
                return v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
            }
            return !v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
        }

        /// <summary>
        /// Gives the opposite of == for the same flag, except that for a null or empty reading list
        /// both operators return false. Example: levels [Normal, Warning] give != true as true and
        /// != false as false.
        /// </summary>
        public static bool operator !=(MonitorVoltages v1, bool isvalid)
        {
            if (v1.VoltageValues == null || v1.VoltageValues.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < v1.VoltageValues.Count; i++)
            {
                if (v1.AlarmLevels == null)
                {
                    v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();
                }

                if (v1.AlarmLevels.Count < i + 1)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                }

                if (!v1.VoltageValues[i].IsValid)
                {
                    v1.AlarmLevels[i] = AlarmConfig.AlarmLevel.Warning;
                }
            }

            if (isvalid)
            {
                return v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
            }
            return !v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
        }

        #endregion

        #region

        /// <summary>
        /// Example: readings 5.0, 7.2 and an invalid one against 6.0f mark only index 1, so the
        /// result is true; a Warning from an earlier call also makes it true even if nothing
        /// exceeds v2.
        /// </summary>
        public static bool operator >(MonitorVoltages v1, float v2)
        {
            if (v1.VoltageValues == null || v1.VoltageValues.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < v1.VoltageValues.Count; i++)
            {
                if (v1.AlarmLevels == null)
                {
                    v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();
                }

                if (v1.AlarmLevels.Count < i + 1)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                }

                // Invalid readings are skipped and keep their level; only == and != flag
                // invalidity.
                if (v1.VoltageValues[i].IsValid && v1.VoltageValues[i].Value > v2)
                {
                    v1.AlarmLevels[i] = AlarmConfig.AlarmLevel.Warning;
                }
            }

            return v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
        }

        /// <summary>
        /// Mirror of &gt;: valid readings strictly below v2 are marked, so 2.5 against 3.0f is
        /// marked and 3.0 is not.
        /// </summary>
        public static bool operator <(MonitorVoltages v1, float v2)
        {
            if (v1.VoltageValues == null || v1.VoltageValues.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < v1.VoltageValues.Count; i++)
            {
                if (v1.AlarmLevels == null)
                {
                    v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();
                }

                if (v1.AlarmLevels.Count < i + 1)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                }

                if (v1.VoltageValues[i].IsValid && v1.VoltageValues[i].Value < v2)
                {
                    v1.AlarmLevels[i] = AlarmConfig.AlarmLevel.Warning;
                }
            }

            return v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
        }

        public static bool operator >(MonitorVoltages v1, double v2)
        {
            if (v1.VoltageValues == null || v1.VoltageValues.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < v1.VoltageValues.Count; i++)
            {
                if (v1.AlarmLevels == null)
                {
                    v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();
                }

                if (v1.AlarmLevels.Count < i + 1)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                }

                if (v1.VoltageValues[i].IsValid && v1.VoltageValues[i].Value > v2)
                {
                    v1.AlarmLevels[i] = AlarmConfig.AlarmLevel.Warning;
                }
            }

            return v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
        }

        public static bool operator <(MonitorVoltages v1, double v2)
        {
            if (v1.VoltageValues == null || v1.VoltageValues.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < v1.VoltageValues.Count; i++)
            {
                if (v1.AlarmLevels == null)
                {
                    v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();
                }

                if (v1.AlarmLevels.Count < i + 1)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                }

                if (v1.VoltageValues[i].IsValid && v1.VoltageValues[i].Value < v2)
                {
                    v1.AlarmLevels[i] = AlarmConfig.AlarmLevel.Warning;
                }
            }

            return v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
        }

        /// <summary>
        /// Same marking and result rules as the float and double versions, with v2 compared to each
        /// valid reading's Value.
        /// </summary>
        public static bool operator >(MonitorVoltages v1, long v2)
        {
            if (v1.VoltageValues == null || v1.VoltageValues.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < v1.VoltageValues.Count; i++)
            {
                if (v1.AlarmLevels == null)
                {
                    v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();
                }

                if (v1.AlarmLevels.Count < i + 1)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                }

                if (v1.VoltageValues[i].IsValid && v1.VoltageValues[i].Value > v2)
                {
                    v1.AlarmLevels[i] = AlarmConfig.AlarmLevel.Warning;
                }
            }

            return v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
        }

        public static bool operator <(MonitorVoltages v1, long v2)
        {
            if (v1.VoltageValues == null || v1.VoltageValues.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < v1.VoltageValues.Count; i++)
            {
                if (v1.AlarmLevels == null)
                {
                    v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();
                }

                if (v1.AlarmLevels.Count < i + 1)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                }

                if (v1.VoltageValues[i].IsValid && v1.VoltageValues[i].Value < v2)
                {
                    v1.AlarmLevels[i] = AlarmConfig.AlarmLevel.Warning;
                }
            }
            return v1.AlarmLevels.Any(a => a == AlarmConfig.AlarmLevel.Warning);
        }

        #endregion

        #endregion

        /// <summary>
        /// Keeps the inherited reference-based hash, in step with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Only the same instance is equal: the object casts make this a reference comparison, so
        /// two instances with identical lists are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj is MonitorVoltages && (object)(obj as MonitorVoltages) == (object)this;
        }
    }
}
