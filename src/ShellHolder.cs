/*
 * Registers itself in Helper.shellHolder during Awake so other scripts can reach its
 * inspector-assigned list of ShellController objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShellHolder : MonoBehaviour
{
	
	public List<ShellController> shellControllers;
	
	void Awake()
	{
		Helper.shellHolder = this;
	}
	
}
