using UnityEngine;

namespace OBDEZA
{
	// Abstract script that should be inherited from.
	public abstract class CC_EvtActions : MonoBehaviour {

		// Controller reference.
		[SerializeField][HideInInspector]
		protected CutsceneController m_CC;
		/// <summary>
		/// The field is serialized but hidden in the Inspector, so the controller is set through
		/// this property.
		/// </summary>
		public CutsceneController CC { get{return m_CC;}set{m_CC=value;} }
		
		// Called by CC.
		public abstract void OnAnimEvent();
	}
	
	
}
