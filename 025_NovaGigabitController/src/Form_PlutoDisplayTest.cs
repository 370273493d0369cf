using System;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.DisplayAdjustment;
using LCT.Common;
using SyveTra.Message.Client;
using ScreenEffectAdjustPresenter;
using SyveTra.GigabitSystem.LEDConfigAccessor;
using Nova.Pluto.Extensions;
using SyveTra.GigabitSystem.Files;
using Nova.Pluto.Core;
using Nova.Pluto.Module.BoxCard;
using System.Resources;
using SyveTra.Device.LED;

using SyveTra.Device;
using SyveTra.Device.FuncCard;
using SyveTra.Device.FuncCard.FuncCardControl;
using SyveTra.Global;
using SyveTra.GigabitSystem.DHCPServer;
using SyveTra.GigabitSystem.LnKNCard;
using SyveTra.GigabitSystem.UI;
using Nova.Monitoring.Common;
using SyveTra.GigabitSystem.Assistant;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Message.Common;
using SyveTra.Message.Common;
using Nova.Monitoring.Config;
using SyveTra.GigabitSystem.Communications;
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
