/*
 * A cloud services demo built on NPDisabledFeatureDemo, with an empty fields region.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{ 
	public class CloudServicesDemo : NPDisabledFeatureDemo
	{
		#region Fields
		#endregion
	}
}
