/*
 * Event signature TcpServer uses to report a newly connected client.
 */
using Nova.SiteManager;

namespace ImagequalityEngine
{
	public delegate void NetConnectedEventHandler(object sender, SiteStatusChangedEventArgs args);
}
