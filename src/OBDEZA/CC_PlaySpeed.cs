using UnityEngine;

namespace OBDEZA
{
	public class CC_PlaySpeed : CC_EvtActions {

		public float m_PlaybackSpeed=1;

		// Update is called once per frame
		void Update () {
		}
		
		public override void OnAnimEvent() {
			// Global setting: 0 stops physics and Invoke for every scene object until another
			// event changes it.
			Time.timeScale = m_PlaybackSpeed;
		}
	}
}
