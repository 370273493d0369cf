using System;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.DisplayAdjustment;
using LCT.Common;
using Nova.LCT.Message.Client;
using ScreenEffectAdjustPresenter;
using Nova.LCT.GigabitSystem.LEDConfigAccessor;
using Nova.Pluto.Extensions;
using Nova.LCT.GigabitSystem.Files;
using Nova.Pluto.Core;
using Nova.Pluto.Module.BoxCard;
using System.Resources;
using Nova.Device.LED;

using Nova.Device;
using Nova.Device.FuncCard;
using Nova.Device.FuncCard.FuncCardControl;
using Nova.Global;
using Nova.LCT.GigabitSystem.DHCPServer;
using Nova.LCT.GigabitSystem.LnKNCard;
using Nova.LCT.GigabitSystem.UI;
using Nova.Monitoring.Common;
using Nova.LCT.GigabitSystem.Assistant;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Message.Common;
using Nova.Message.Common;
using Nova.Monitoring.Config;
using Nova.LCT.GigabitSystem.Communications;
using Nova.Diagnostics;
using Nova.Min.Settings;
using Nova.Plutus.Automation;
using System.Deployment.Application;
using Nova.Pluto.UI;
namespace Nova.GigabitController
{
  public partial class Form_PlutoDisplayTest : Form
  {
	  public LCTServerNetProxy NetProxy
	  {
		  get
		  {
			  return ledDispTest.LCTNetServer;
		  }
		  set
		  {
			  // Null is ignored, so an already assigned server stays in place.
			  if (value != null)
			  {
				  this.ledDispTest.LCTNetServer = value;
			  }
		  }
	  }
	  

	  public Form_PlutoDisplayTest()
	  {
		  InitializeComponent();
	  }

	  private void Form_PlutoDisplayTest_Load(object sender, EventArgs e)
	  {
		  ledDispTest.LoadConfigInfo();
	  }

	  /// <summary>
	  /// Configuration is saved before Destroy, while the control can still provide its settings.
	  /// </summary>
	  private void Form_PlutoDisplayTest_FormClosing(object sender, FormClosingEventArgs e)
	  {
		  ledDispTest.SaveConfigInfo();
		  ledDispTest.Destroy();
	  }
  }
}
