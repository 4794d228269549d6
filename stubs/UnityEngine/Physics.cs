// A stand-in of the engine's API, for running the game's scripts here: plain physics, with
// gravity, axis-aligned boxes to rest on and trigger boxes.
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public Vector3 position
		{
			get => transform.position;
			set => transform.position = value;
		}

		public void MovePosition(Vector3 position) => this.position = position;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>A box of this size centred on its object, moving with it.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(BoxCollider other, bool vertically = true) =>
			!Apart(transform.position.x, size.x, other.transform.position.x, other.size.x)
			&& !Apart(transform.position.z, size.z, other.transform.position.z, other.size.z)
			&& (!vertically || !Apart(transform.position.y, size.y, other.transform.position.y, other.size.y));

		static bool Apart(float a, float sizeA, float b, float sizeB) => System.Math.Abs(a - b) >= (sizeA + sizeB) / 2;
	}

	public class Collision
	{
	}

	static class Physics
	{
		const float gravity = -9.81f;

		/// <summary>Gravity moves each body down until its box rests on a solid box beneath it;
		/// then each trigger box it overlaps gets OnTriggerStay sent to the body and its children.</summary>
		internal static void Step(Machine machine)
		{
			var boxes = machine.objects.Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null).ToList();
			foreach (var body in machine.objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
			{
				var box = body.GetComponent<BoxCollider>();
				var start = body.position;
				body.velocity.y += gravity * Time.deltaTime;
				var end = start + body.velocity * Time.deltaTime;
				body.position = end;
				foreach (var solid in boxes.Where(b => !b.isTrigger && b.rigidbody == null))
				{
					float top = solid.transform.position.y + solid.size.y / 2;
					if (start.y >= top && end.y - box.size.y / 2 < top && box.Overlaps(solid, false))
					{
						end.y = top + box.size.y / 2;
						body.position = end;
						body.velocity.y = 0;
					}
				}
				foreach (var trigger in boxes.Where(b => b.isTrigger && box.Overlaps(b)).ToList())
					machine.Broadcast(body.gameObject.Tree(), "OnTriggerStay", trigger);
			}
		}
	}
}
