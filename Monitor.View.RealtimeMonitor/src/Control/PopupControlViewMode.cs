/*
 * Turns a list of SenderRudeInfo entries into PopPort display rows, converting each zero-based
 * master and backup port index into a one-based string. SetPopPorts returns the new list and does
 * not store it in PopPorts itself, so a caller has to assign it. Each PopPort loads its own gray
 * network icon and arrow image when constructed.
 */
using Monitor.View.Core;
using Monitor.View.Models;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Monitor.View.RealtimeMonitor.Control
{
    public class PopupControlViewMode : ViewModelBase
    {
        private List<PopPort> _popPorts;

        public List<PopPort> PopPorts
        {
            get { return _popPorts; }
            set { SetProperty(ref this._popPorts, value); }
        }

        private string _masterCom;

        public string MasterCom
        {
            get { return _masterCom; }
            set { SetProperty(ref this._masterCom, value); }
        }

        private string _backUpCom;

        public string BackUpCom
        {
            get { return _backUpCom; }
            set { SetProperty(ref this._backUpCom, value); }
        }


        public PopupControlViewMode()
		{
		}
        /// <summary>
        /// Throws on a null rudeList and returns an empty list for an empty one; for example
        /// MasterPortIndex 0 and SlavePortIndex 3 give "1" and "4".
        /// </summary>
        public List<PopPort> SetPopPorts(List<SenderRudeInfo> rudeList)
        {
            // Both port texts are reset to empty strings on every call, before any rows are built.
            MasterCom = "";
            BackUpCom = "";
            List<PopPort> popPorts = new List<PopPort>();
            for (int i = 0; i < rudeList.Count; i++)
            {
                PopPort popPort = new PopPort();
                popPort.MastPortStr = (rudeList[i].MasterPortIndex + 1).ToString();
                popPort.BackUpPortStr = (rudeList[i].SlavePortIndex + 1).ToString();
                popPorts.Add(popPort);
            }
            return popPorts;
        }
    }
    public class PopPort
    {
        public string MastPortStr { get; set; }
       
        public string BackUpPortStr { get; set; }
        public BitmapImage PortImageSource { get; set; }
        public BitmapImage ArrowImageSource { get; set; }

        public PopPort()
        {
            // Relative pack URIs into the Monitor.Styles assembly, so a new pair of BitmapImage
            // objects is created for every row.
            PortImageSource = new BitmapImage(new System.Uri("/Monitor.Styles;component/Images/Screen/icon_net_gray.png", System.UriKind.Relative));
            ArrowImageSource = new BitmapImage(new System.Uri("/Monitor.Styles;component/Images/Topology/Arrow.png", System.UriKind.Relative));
        }

    }
}
