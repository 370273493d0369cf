/*
 * Event signature TcpServer uses to pass each parsed JSON request on.
 */
using Nova.SiteManager;

namespace ImagequalityEngine
{
	public delegate void ReSiveMsgEventHandler(object sender, RecvRequestEventArgs args);
}
