/*
 * A remote notification test built on NPDisabledFeatureDemo, holding only a notification type mask
 * set in the Inspector.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class RemoteNotificationTest : NPDisabledFeatureDemo
	{
		#region Fields

		[SerializeField]
		[EnumMaskField(typeof(NotificationType))]
		private NotificationType    m_notificationType;

		#endregion
	}
}
