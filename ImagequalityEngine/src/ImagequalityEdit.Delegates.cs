/*
 * Declares nested types for the ImagequalityEdit form. They are private delegates shaped for a
 * progress dialog, a closing call, a custom message box and a text update. There is also a public
 * command enum and two public callback types: one takes no arguments and one takes a bool.
 */
using System.Windows.Forms;
using Nova.Windows.Forms;

namespace ImagequalityEngine
{
	public partial class ImagequalityEdit : Form
	{
		private delegate void ShowProcessFormDele(string msg, bool isShowCancel);

		private delegate void CloseProcessFormDele();

		private delegate void ShowCustomMessageDele(Form parent, string sMsg, string sTitle, MessageBoxButtons Button, MessageBoxIconType messageType);

		private delegate void delegateUpdateRecv(string msg);

		/// <summary>
		/// Values start at 1 and count up one per member, so READYTOCOLORMANAGE is 3 and
		/// Set18BitState is 38.
		/// </summary>
		public enum ImagequalityEngineCMD
		{
			READYTOGRAYCOEFFICIENT = 1,
			EXITTOGRAYCOEFFICIENT,
			READYTOCOLORMANAGE,
			EXITTOCOLORMANAGE,
			READYTOQCMANAGE,
			EXITTOQCMANAGE,
			GRAYSCALECREATEIMAGE,
			COLORGAMUTCREATEIMAGE,
			GETCONFIGURATIONFILE,
			UPLOADCOEF,
			GRAYCOEFFICIENTSWITCHSTATUE,
			SETGRAYCOEFFICIENTSWITCHSTATUE,
			COLORMANAGECHANGEINDEX,
			SETCOLORMANAGESWITCHSTATUE,
			SETXBITSHOWSWITCHSTATUE,
			SOLIDSCANERPARAM,
			GETHIGHLOWENABLE,
			FUNCTIONLIST,
			GETGAMMA,
			OPENENDEXE,
			CLOSEDEXE,
			MaxGamma,
			SetTargetCoordinates,
			GetTargetCoordinates,
			SetScreenMeasuredCoordinates,
			GetScreenMeasuredCoordinates,
			GetIsDoneGrayAndNicc,
			GetGrayCoef,
			UpLoadCoefNewWays,
			GetColorGamutFilepath,
			GetColorManargeState,
			GetXBitState,
			SetXbitSwitch,
			DeleteSelectColorGamut,
			CloseEXE,
			FunctionList2,
			Get18BitState,
			Set18BitState
		}

		public delegate void HClosed();

		public delegate void IsShow(bool isshow);
	}
}
