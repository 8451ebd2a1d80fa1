/*
 * A billing demo built on NPDisabledFeatureDemo, with an empty fields region.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class BillingDemo : NPDisabledFeatureDemo
	{
		#region Fields
		#endregion
	}
}
