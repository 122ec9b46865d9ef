/*
 * When OnAnimEvent runs, spawns each entry of m_SpawnDataLst, handing Spawn the controller's
 * transform. CC_MsgParam is a serializable set of message argument values whose receiver option
 * defaults to not required.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBDEZA {

	[Serializable]
	public class CC_MsgParam
	{
		public string m_string;
		public int m_int;
		public float m_float;
		public bool m_bool;
		public CCTrPath m_TargetPath;
		public UnityEngine.Object m_Object;
		public SendMessageOptions m_RequireReceiver = SendMessageOptions.DontRequireReceiver;
	}

	// List of objects to spawn.
	public class CC_Spawn : CC_EvtActions
	{
		public List<CCSpawnData> m_SpawnDataLst;
	
		// Use this for initialization
		void Start () {
		
		}
	
		public override void OnAnimEvent() {
			Transform helperT = CC.transform;
			for(int i=0; i<m_SpawnDataLst.Count; ++i)
			{
				CCSpawnData sd = m_SpawnDataLst[i];
				GameObject childGO = sd.Spawn(helperT);
				Transform childT = childGO.transform;
				
				// Objects that Spawn returned without a parent are put under this object, and
				// those already parented are left where they are.
				if(childT.parent==null) {
					Misc.AddChild(transform,childGO);
				}
			}
		}
	}

}
