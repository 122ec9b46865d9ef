/*
 * Holds a Renderer and a Transform reference, both public but hidden from the inspector.
 */
using UnityEngine;

public class T4MBillBObjSC : MonoBehaviour
{
 
      [HideInInspector] public Renderer Render;
      [HideInInspector] public Transform Transf;
 
 
}
