// A stand-in of the engine's API, for running the game's scripts here: its legacy networking
// and master server, in process, between the players of one World.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public class RPC : System.Attribute
	{
	}

	public enum RPCMode { Server, Others, All, OthersBuffered, AllBuffered }

	public enum MasterServerEvent { HostListReceived }

	public struct NetworkMessageInfo
	{
	}

	public class HostData
	{
		public string gameName;
		internal string type;
		internal Machine server;
	}

	public class BitStream
	{
		readonly List<Vector3> values;
		int read;

		internal BitStream(List<Vector3> values, bool isWriting)
		{
			this.values = values;
			this.isWriting = isWriting;
		}

		public bool isWriting { get; }

		public void Serialize(ref Vector3 value)
		{
			if (isWriting) values.Add(value);
			else value = values[read++];
		}
	}

	/// <summary>Scene views share their id by the object's name and are the server's; a network-instantiated
	/// view shares one id with its copies and is the instantiating player's.</summary>
	public class NetworkView : Behaviour
	{
		internal string viewID;
		internal Machine owner;

		internal string id => viewID ?? gameObject.name;

		public bool isMine => owner != null ? owner == Machine.Current : Machine.Current.server == null || Network.isServer;

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			var sender = Machine.Current;
			string view = id;
			System.Action<Machine> deliver = target => target.Run(() =>
			{
				foreach (var b in target.Viewed(view)?.components.OfType<MonoBehaviour>().ToList() ?? new List<MonoBehaviour>())
					if (Machine.Method(b.GetType(), name)?.IsDefined(typeof(RPC), false) == true) Machine.Send(b, name, args);
			});
			var targets = mode == RPCMode.Server ? new[] { sender.server }.Where(s => s != null)
				: sender.Game.Where(m => m != sender || mode == RPCMode.All || mode == RPCMode.AllBuffered);
			if ((mode == RPCMode.OthersBuffered || mode == RPCMode.AllBuffered) && sender.server != null)
				sender.server.buffer.Add(deliver);
			foreach (var target in targets.ToList()) deliver(target);
		}
	}

	public static class Network
	{
		static Machine Current => Machine.Current;

		public static bool isServer => Current.server == Current;
		public static bool isClient => Current.server != null && Current.server != Current;

		public static void InitializeServer(int connections, int listenPort, bool useNat)
		{
			Current.server = Current;
			Current.Broadcast(Current.objects.ToList(), "OnServerInitialized");
		}

		public static bool HavePublicAddress() => false;

		/// <summary>Joins the host's game, replays to this player what was instantiated and buffered there, in order.</summary>
		public static void Connect(HostData host)
		{
			var client = Current;
			client.server = host.server;
			host.server.clients.Add(client);
			foreach (var replay in host.server.buffer.ToList()) replay(client);
			client.Broadcast(client.objects.ToList(), "OnConnectedToServer");
		}

		/// <summary>Copies the prefab's object tree to every player of the game, and to later joiners.</summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			var owner = Current;
			string id = "#" + ++owner.world.views;
			GameObject mine = null;
			System.Action<Machine> make = target =>
			{
				var copy = Copy((GameObject)prefab);
				copy.transform.position = position;
				copy.transform.rotation = rotation;
				int n = 0;
				foreach (var view in copy.Tree().Select(o => o.GetComponent<NetworkView>()).Where(v => v != null))
				{
					view.viewID = id + "." + n++;
					view.owner = owner;
				}
				target.Add(copy);
				if (target == owner) mine = copy;
			};
			owner.server?.buffer.Add(make);
			foreach (var target in owner.Game.ToList()) make(target);
			return mine;
		}

		/// <summary>Copies an object tree; references into the tree point into the copy, and materials are copied.</summary>
		static GameObject Copy(GameObject prefab)
		{
			var map = new Dictionary<object, object>();
			var root = Copy(prefab, null, map);
			foreach (var component in map.Values.OfType<Component>().ToList())
				for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
						| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						var value = field.GetValue(component);
						if (value != null && map.TryGetValue(value, out var copied)) field.SetValue(component, copied);
						else if (value is Material material) field.SetValue(component, material.Copy());
					}
			return root;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.parent = parent;
			foreach (var component in original.components.Skip(1))
			{
				var clone = component.Clone();
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Each frame, behaviours on the views this player owns write their state; the copies read it.</summary>
		internal static void Serialize(Machine machine)
		{
			if (machine.server == null) return;
			foreach (var view in machine.objects.Select(o => o.GetComponent<NetworkView>()).Where(v => v != null && v.isMine).ToList())
				foreach (var writer in view.gameObject.components.OfType<MonoBehaviour>().Where(b => Machine.Method(b.GetType(), "OnSerializeNetworkView") != null).ToList())
				{
					var values = new List<Vector3>();
					Machine.Send(writer, "OnSerializeNetworkView", new BitStream(values, true), new NetworkMessageInfo());
					foreach (var other in machine.Game.Where(m => m != machine).ToList())
						other.Run(() =>
						{
							var reader = other.Viewed(view.id)?.components.FirstOrDefault(c => c.GetType() == writer.GetType());
							if (reader != null) Machine.Send((MonoBehaviour)reader, "OnSerializeNetworkView", new BitStream(values, false), new NetworkMessageInfo());
						});
				}
		}
	}

	/// <summary>The stand-in for the master server: each World's list of registered hosts.</summary>
	public static class MasterServer
	{
		public static void RegisterHost(string gameTypeName, string gameName) =>
			Machine.Current.world.hosts.Add(new HostData { gameName = gameName, type = gameTypeName, server = Machine.Current });

		/// <summary>Answers at once: the hosts of that type now, which PollHostList gives until the next request.</summary>
		public static void RequestHostList(string gameTypeName)
		{
			var player = Machine.Current;
			player.hostList = player.world.hosts.Where(h => h.type == gameTypeName).ToArray();
			player.Broadcast(player.objects.ToList(), "OnMasterServerEvent", MasterServerEvent.HostListReceived);
		}

		public static HostData[] PollHostList() => Machine.Current.hostList;
	}
}
