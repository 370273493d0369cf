/*
 * Base view model for one rectangle in the topology view. It holds the rectangle's identity (Com
 * and sender, port and connect indexes), its raw pixel geometry, and the scaled geometry the view
 * lays out. Setters for geometry and indexes rebuild the Position and OnLoadRange strings and call
 * the RefreshToolTipText hook, so subclasses can keep their tooltip current. CopyFrom clones these
 * values into the subclass types made in ModelExtentions. The local commands send start and cancel
 * scan-test requests for this rectangle's address through the dispatcher resolved at construction.
 */
using Monitor.View.Core;
using System.Reflection;
using Monitor.BLL.Common;
using System.Runtime.CompilerServices;
using Monitor.View.Models;
using System.Windows.Input;
using Monitor.BLL.Communicate.Commands;

namespace Monitor.View.RealtimeMonitor.NewTopology
{
	/// <summary>
	/// 拓扑图表格的数据绑定基类
	/// </summary>
	public class RetangleViewModel : ViewModelBase
	{
		/// <summary>
		/// Resolved once in the constructor; LocalCommandSet and CancelLocalCommandSet send through
		/// it.
		/// </summary>
		private ICommandParamsDispatch command;

		public RetangleViewModel()
		{
			command = base.GetService<ICommandParamsDispatch>();
		}

		#region 属性

		private double _Top;
		public double Top
		{
			get { return _Top; }
			set { this.SetProperty(ref _Top, value); }
		}

		private double _Left;
		public double Left
		{
			get { return _Left; }
			set { this.SetProperty(ref _Left, value); }
		}

		private double _initLeft;

		public double InitLeft
		{
			get { return _initLeft; }
			set { this.SetProperty(ref _initLeft, value); }
		}

		private double _initTop;

		public double InitTop
		{
			get { return _initTop; }
			set { this.SetProperty(ref _initTop, value); }
		}


		private int _width;

		public int Width
		{
			get { return _width; }
			set
			{
				SetProperty(ref _width, value);
				// OnLoadRange is rebuilt from both sides on every change, e.g. Width 32 and Height
				// 16 give "(32*16)". While an initializer runs, it briefly holds 0 for the side
				// not yet set.
				OnLoadRange = string.Format("({0}*{1})", Width, Height);
			}
		}

		private int _height;

		public int Height
		{
			get { return _height; }
			set
			{
				SetProperty(ref _height, value);
				OnLoadRange = string.Format("({0}*{1})", Width, Height);
			}
		}

		private bool _alarmed;
		public bool Alarmed
		{
			get { return _alarmed; }
			set { SetProperty(ref _alarmed, value); }
		}


		private int _portIndex;
		public int PortIndex
		{
			get { return _portIndex; }
			set
			{
				SetProperty(ref _portIndex, value);
				RefreshToolTipText();
			}
		}

		private int _senderIndex;
		public int SenderIndex
		{
			get { return _senderIndex; }
			set
			{
				SetProperty(ref _senderIndex, value);
				RefreshToolTipText();
			}
		}

		private int _connectIndex;
		public int ConnectIndex
		{
			get { return _connectIndex; }
			set
			{
				SetProperty(ref _connectIndex, value);
				RefreshToolTipText();
			}
		}
		private string _com;
		public string Com
		{
			get { return _com; }
			set { SetProperty(ref _com, value); }
		}

		private string _topologyPosion;
		public string TopologyPosion
		{
			get
			{
				// When nothing has been stored, the getter falls back to sender-port-connect, e.g.
				// "1-2-3".
				if (string.IsNullOrEmpty(_topologyPosion))
				{
					return string.Format("{0}-{1}-{2}", SenderIndex, PortIndex, ConnectIndex);
				}
				else
				{
					return _topologyPosion;
				}

			}
			set
			{
				if (string.IsNullOrEmpty(_topologyPosion))
				{
					_topologyPosion = string.Format("{0}-{1}-{2}", SenderIndex, PortIndex, ConnectIndex);
				}
				// Storing null or empty brings back the computed fallback on the next read. This
				// setter raises no change notification.
				_topologyPosion = value;
			}
		}
		private string _position;
		public string Position
		{
			get { return _position; }
			set
			{
				SetProperty(ref _position, value);
				RefreshToolTipText();
			}
		}

		private string _onLoadRange;
		public string OnLoadRange
		{
			get { return _onLoadRange; }
			set
			{
				SetProperty(ref _onLoadRange, value);
				RefreshToolTipText();
			}
		}

		private int _leftPos;
		public int LeftPos
		{
			get { return _leftPos; }
			set
			{
				SetProperty(ref _leftPos, value);
				// Position is rebuilt from both coordinates, e.g. LeftPos 10 and TopPos 20 give
				// "(10,20)".
				Position = string.Format("({0},{1})", LeftPos, TopPos);
			}
		}

		private int _topPos;
		public int TopPos
		{
			get { return _topPos; }
			set
			{
				SetProperty(ref _topPos, value);
				Position = string.Format("({0},{1})", LeftPos, TopPos);
			}
		}

		/// <summary>
		/// T must derive from RetangleViewModel, or SetValue throws when it is handed an object of
		/// another type.
		/// </summary>
		internal T CopyFrom<T>() where T : new()
		{
			T model = new T();

			var baseType = typeof(RetangleViewModel);
			PropertyInfo[] props = baseType.GetProperties();
			foreach (var prop in props)
			{
				// Only read/write properties declared on this class are copied; inherited ones and
				// read-only command properties are skipped.
				if (prop.CanRead && prop.CanWrite && prop.DeclaringType.Name == baseType.Name)
				{
					// Values go through the target's setters, so Position, OnLoadRange and the
					// subclass's RefreshToolTipText are recomputed on the copy.
					prop.SetValue(model, prop.GetValue(this, null), null);
				}
			}

			return model;
		}

		private double _topoWidth;

		public double TopoWidth
		{
			get { return _topoWidth; }
			set { SetProperty(ref _topoWidth, value); }
		}

		public double DefaultWidth { get; set; }

		private double _topoHeight;

		public double TopoHeight
		{
			get { return _topoHeight; }
			set { SetProperty(ref _topoHeight, value); }
		}

		public double DefaultHeight { get; set; }

		/// <summary>
		/// 子类可以重写刷新备注内容
		/// </summary>
		protected virtual void RefreshToolTipText()
		{

		}

		/// <summary>
		/// Same four-key match as IsEqualViewModel, seen from the rectangle's side.
		/// </summary>
		public bool Equal(TopologyRcvCard rcvCard)
		{
			return this.Com == rcvCard.Com && this.ConnectIndex == rcvCard.ConnectIndex
				&& this.PortIndex == rcvCard.PortIndex && this.SenderIndex == rcvCard.SenderIndex;
		}

		private ICommand _localCommand;
		private ICommand _cancleLocalCommand;
		public ScreenAddress CurrentScreenAddress { get; set; }

		public ICommand LocalCommand
		{
			get
			{
				if (_localCommand == null)
				{
					// The command is created on first access, is always executable, and is reused
					// afterwards.
					_localCommand = new Core.RelayCommand<object>(LocalCommandSet, (arg) => true);
				}
				return _localCommand;
			}
		}
		public ICommand CancelLocalCommand
		{
			get
			{
				if (_cancleLocalCommand == null)
				{
					_cancleLocalCommand = new Core.RelayCommand<object>(CancelLocalCommandSet, (arg) => true);
				}
				return _cancleLocalCommand;
			}
		}

		/// <summary>
		/// The sender and port indexes are narrowed to byte and the connect index to ushort, so
		/// they must lie within 0–255 and 0–65535; larger values wrap in an unchecked context.
		/// </summary>
		private void LocalCommandSet(object obj)
		{
			// The indexes are the board's own, as the screen's topology gives them.
			command.ScanBDScreenTest(CurrentScreenAddress, Com, (byte)SenderIndex, (byte)PortIndex, (ushort)ConnectIndex);
		}

		private void CancelLocalCommandSet(object obj)
		{
			// Sends the cancel request to the same address and indexes as LocalCommandSet.
			command.CancelScanBDScreenTest(CurrentScreenAddress, Com, (byte)SenderIndex, (byte)PortIndex, (ushort)ConnectIndex);
		}
		#endregion
	}
}
