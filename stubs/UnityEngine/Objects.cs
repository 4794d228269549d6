// A stand-in of the engine's API, for running the game's scripts here: objects, components and
// frames. World and Machine are the host's side: one process holds several players (machines).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			// As the engine's serializer does: no null public strings or GUIStyles.
			foreach (var field in typeof(T).GetFields())
			{
				if (field.FieldType == typeof(string) && field.GetValue(component) == null) field.SetValue(component, "");
				if (field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null) field.SetValue(component, new GUIStyle());
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Machine.Current.objects.FirstOrDefault(o => o.name == name);

		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public NetworkView networkView => GetComponent<NetworkView>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float time => Machine.Current.time;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	/// <summary>The host's side: the players of one process, the master server's list and the view ids.</summary>
	public class World
	{
		public readonly List<Machine> Players = new List<Machine>();
		internal readonly List<HostData> hosts = new List<HostData>();
		internal int views;

		public Machine AddPlayer()
		{
			var machine = new Machine(this);
			Players.Add(machine);
			return machine;
		}

		/// <summary>Runs one frame on every player.</summary>
		public void Frame() => Players.ForEach(p => p.Frame());
	}

	/// <summary>One player of the game: its objects, network role, input and screen.</summary>
	public class Machine
	{
		[System.ThreadStatic] internal static Machine Current;
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		internal readonly World world;
		internal readonly List<GameObject> objects = new List<GameObject>();
		internal Machine server;
		internal readonly List<Machine> clients = new List<Machine>();
		internal readonly List<System.Action<Machine>> buffer = new List<System.Action<Machine>>();
		internal HostData[] hostList = new HostData[0];
		internal float time;
		internal List<string> drawing = new List<string>();
		internal int fields;

		public readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		/// <summary>Whether the device has an accelerometer, and what it reads.</summary>
		public bool Accelerometer;
		public Vector3 Acceleration;
		/// <summary>The caption of the button to press in the next frame.</summary>
		public string Click;
		/// <summary>Text to type into the N-th text field (from 1) in the next frame.</summary>
		public readonly Dictionary<int, string> Typed = new Dictionary<int, string>();
		/// <summary>What the last frame drew: labels, buttons and numbered text fields, in order.</summary>
		public List<string> Drawn = new List<string>();

		internal Machine(World world) => this.world = world;

		public IEnumerable<GameObject> Objects => objects;

		/// <summary>Adds an object and its children to this player's scene.</summary>
		public GameObject Add(GameObject root)
		{
			objects.AddRange(root.Tree());
			return root;
		}

		/// <summary>This player's object whose NetworkView has that id, or null.</summary>
		internal GameObject Viewed(string id) => objects.FirstOrDefault(o => o.GetComponent<NetworkView>()?.id == id);

		/// <summary>The players of this one's game; itself alone before it hosts or joins.</summary>
		internal IEnumerable<Machine> Game => server == null ? new[] { this } : server.clients.Prepend(server);

		IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>Runs code as this player, the way a message or an RPC reaches it.</summary>
		public void Run(System.Action action)
		{
			var previous = Current;
			Current = this;
			try { action(); }
			finally { Current = previous; }
		}

		public void Frame() => Run(() =>
		{
			var behaviours = Behaviours();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Awake");
				Send(b, "Start");
			}
			foreach (var b in behaviours) Send(b, "Update");
			Network.Serialize(this);
			Physics.Step(this);
			drawing = new List<string>();
			fields = 0;
			foreach (var b in Behaviours()) Send(b, "OnGUI");
			Drawn = drawing;
			Click = null;
			Typed.Clear();
			time += Time.deltaTime;
		});

		/// <summary>Sends a message to every behaviour of these objects that has a method of that name.</summary>
		internal void Broadcast(IEnumerable<GameObject> targets, string message, params object[] args) => Run(() =>
		{
			foreach (var b in targets.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) Send(b, message, args);
		});

		internal static MethodInfo Method(System.Type type, string name)
		{
			lock (methods)
			{
				if (!methods.TryGetValue((type, name), out var method))
					methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				return method;
			}
		}

		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			try { Method(b.GetType(), message)?.Invoke(b, args); }
			// As the engine does, an exception is logged and the other behaviours run on.
			catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
		}
	}
}
