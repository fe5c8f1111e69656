/*
 * Pusher connection settings; the default Cluster "mt1" makes Host "ws-mt1.pusher.com".
 */
namespace PusherClient
{
	public class PusherOptions
	{
		public string Cluster { get; set; } = "mt1";
		public bool Encrypted { get; set; } = false;
		public IAuthorizer Authorizer { get; set; }


		internal string Host
		{
			get
			{
				return "ws-" + this.Cluster + ".pusher.com";
			}
		}

	}
}
