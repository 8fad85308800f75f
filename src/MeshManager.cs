/*
 * Start builds a new GameObject with a MeshGenerator and calls its start; Update, FixedUpdate and
 * LateUpdate then forward to that generator's matching lowercase methods.
 */
using UnityEngine;
using System;
[Serializable]
public class MeshManager : MonoBehaviour
{
	public MeshGenerator meshGenerator;

	public virtual void Start ()
	{
		var meshGeneratorObject = new GameObject("MeshGenerator");
		// This overwrites any generator assigned in the Inspector, so the forwarding methods
		// always drive the one created here.
		meshGenerator = (MeshGenerator)meshGeneratorObject.AddComponent("MeshGenerator");
		meshGenerator.start();
	}

	public virtual void Update ()
	{
		meshGenerator.update();
	}

	public virtual void FixedUpdate ()
	{
		meshGenerator.fixedUpdate();
	}

	public virtual void LateUpdate ()
	{
		meshGenerator.lateUpdate();
	}

}
