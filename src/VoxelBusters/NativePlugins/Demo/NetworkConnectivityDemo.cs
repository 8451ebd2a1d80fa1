/*
 * A network connectivity demo built on NPDisabledFeatureDemo, with an empty fields region.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
	public class NetworkConnectivityDemo : NPDisabledFeatureDemo
	{
		#region Fields
		#endregion
	}
}
