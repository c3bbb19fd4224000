// Stand-in for Unity's legacy Animation: its clip plays each time its object is shown, and the
// clip's events call the game's methods at their times (seconds from the start), as a view sets them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : MonoBehaviour
	{
		public List<EventDelegate> events = new List<EventDelegate>();
		public List<float> times = new List<float>();

		void OnEnable()
		{
			StartCoroutine(Play());
		}

		IEnumerator Play()
		{
			float elapsed = 0f;
			for (int i = 0; i < events.Count; i++)
			{
				if (times[i] > elapsed)
				{
					yield return new WaitForSeconds(times[i] - elapsed);
					elapsed = times[i];
				}
				events[i].Execute();
			}
		}
	}
}
