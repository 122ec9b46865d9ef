/*
 * When OnAnimEvent runs, sends StartDialog with itself to the assigned dialog object; with none
 * assigned it only logs a warning.
 */
using UnityEngine;

namespace OBDEZA
{
	public class CC_GUI : CC_EvtActions {

		public GameObject m_DialogGO;
		
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		public override void OnAnimEvent() {
			if(m_DialogGO==null) { Dbg.LogWarn("CC_GUI.OnAnimEvent: no dialog GO specified: {0}",name); return; }
			
			m_DialogGO.SendMessage("StartDialog",this);
		}
	}
}
