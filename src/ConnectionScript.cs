/*
 * Draws an immediate-mode connection panel with Unity's legacy Network API and logs network
 * events. Each OnGUI pass branches on Network.peerType. While disconnected, it shows editable
 * address and port fields and buttons that start a client or a server. While connecting or
 * connected, it shows status and ping, plus a Disconnect button. The remaining callbacks only
 * print what happened.
 */
using UnityEngine;

public class ConnectionScript : MonoBehaviour {

	//Connection Varables
	public string IPAdd="192.168.10.99";
	public int NetPort=25001;

	void Start () {
	
	}

	
	void OnGUI()
	{
		if (Network.peerType == NetworkPeerType.Disconnected) {
			
			GUILayout.Label ("Connection is not established");
			
			IPAdd=GUILayout.TextField (IPAdd,GUILayout.MinWidth(100));
			int parsedPort;
			// The port is only replaced when the typed text parses as an integer, so entering
			// letters leaves the previous port in place.
			if (int.TryParse(GUILayout.TextField (NetPort.ToString(),GUILayout.MinWidth(100)), out parsedPort))
				NetPort= parsedPort;
			
			GUILayout.BeginVertical();
			//Not NAT
			if (GUILayout.Button ("Connect As Client"))
			{
				Network.useNat=false;
				Network.Connect(IPAdd, NetPort);
			}
			
			if (GUILayout.Button ("Connect As Server"))
			{
				//Not NAT
				Network.useNat=false;
				// Accepts up to 32 incoming connections on the chosen port, with NAT punchthrough
				// off.
				Network.InitializeServer(32,NetPort);
			}
			GUILayout.EndVertical();
		} 
		else 
		{
			if (Network.peerType == NetworkPeerType.Connecting) {
				
				GUILayout.Label ("Connection Is Establishing...");
				
			} else if (Network.peerType == NetworkPeerType.Client){
				
				GUILayout.Label ("Client Connected Successfully");
				// A client's first connection is the server it joined.
				GUILayout.Label ("Ping To Server"+Network.GetAveragePing(Network.connections[0]));
				
			}else if (Network.peerType == NetworkPeerType.Server){
				
				
				GUILayout.Label ("Server Created Successfully");
				GUILayout.Label ("Connected Nodes :"+ Network.connections.Length);
				// Guarded because a freshly started server may have no connections yet.
				if(Network.connections.Length>=1)
				{
					GUILayout.Label ("Ping To Player:"+Network.GetAveragePing(Network.connections[0]));
				}
				
			}
			
			if (GUILayout.Button ("Disconnect"))
			{
				// Timeout of 300 ms for notifying connected peers.
				Network.Disconnect(300);
			}			
			
		}
		
		
	}
	
	void OnConnectedToServer()
	{
		print ("This client Connected to server");
	}
	
	void OnDisconnectedFromServer(NetworkDisconnection DisconnecInfo)
	{
		print (" Node Disconnected from server");
	}
	
	void OnFailedToConnect(NetworkConnectionError ConnError)
	{
		
		print ("Failed To Connection"+ConnError);
	}
	
	void OnPlayerConnected(NetworkPlayer Player)
	{
		print ("Player Connected From "+ Player.ipAddress+":"+Player.port);
	}
	
	void OnServerInitialized()
	{
		print ("Server intialized successfully and Ready To Use");
	}
	
	void OnPlayerDisconnected(NetworkPlayer Player)
	{
		print ("Player Discconected From "+ Player.ipAddress+":"+Player.port);
	}
	
	void OnFailedToConnectToMasterServer (NetworkConnectionError ConnError)
	{
		print ("Failed To Connect"+ConnError);
	}
	
	void OnNetworkInstantiate(NetworkMessageInfo info)
	{
		Debug.Log("New object instantiated by " + info.sender);
	}
	
	
	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
	}
}
