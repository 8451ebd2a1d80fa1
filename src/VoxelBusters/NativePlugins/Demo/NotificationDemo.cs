/*
 * A notification demo built on NPDisabledFeatureDemo, holding a notification type mask set in the
 * Inspector and a list for scheduled notification IDs.
 */
using System.Collections;
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class NotificationDemo : NPDisabledFeatureDemo
	{
		#region Fields

		// Local notifications
		[SerializeField]
		[EnumMaskField(typeof(NotificationType))]
		private NotificationType    m_notificationType;

		private ArrayList           m_scheduledNotificationIDList = new ArrayList();

		#endregion
	}
}
