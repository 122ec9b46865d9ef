/*
 * When OnAnimEvent runs, disables every enabled camera first and then loads the level named by
 * m_ToLoadLevel.
 */
using UnityEngine;

namespace OBDEZA
{
	public class CC_LoadLevel : CC_EvtActions {

		public string m_ToLoadLevel;
		
		// Update is called once per frame
		void Update () {
		}
		
		public override void OnAnimEvent() {
			
			Camera[] ca = Camera.allCameras;
			for(int i=0; i<ca.Length; ++i) ca[i].enabled=false;
			
			Application.LoadLevel(m_ToLoadLevel);
		}
	}
}
