/*
 * Hosts an LED display test control in a fixed dialog and hands it the LCT network proxy. The
 * control loads its configuration when the form loads, and when the form closes it saves its
 * configuration and is then destroyed.
 */
using System;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.Files;
using System.Resources;

using Nova.LCT.GigabitSystem.UI;
using Nova.Monitoring.Common;
using Nova.LCT.GigabitSystem.Assistant;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Message.Common;
using Nova.Message.Common;
using Nova.Diagnostics;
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
			  // A null assignment is ignored, so the getter keeps returning whatever server the
			  // control already had.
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

	  private void Form_PlutoDisplayTest_FormClosing(object sender, FormClosingEventArgs e)
	  {
		  // The configuration is written before Destroy is called on the control.
		  ledDispTest.SaveConfigInfo();
		  ledDispTest.Destroy();
	  }
  }
}
