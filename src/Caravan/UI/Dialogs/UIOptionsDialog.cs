/*
 * Options dialog singleton; Show opens it with no callback, and UpdateData fills nothing.
 */
using UnityEngine;

namespace Caravan.UI.Dialogs
{
	[AddComponentMenu("Caravan/UI/Dialogs/Options Dialog")]
	public class UIOptionsDialog : AbstractDialog<UIOptionsDialog>
	{
		public void Show()
		{
			this.ShowInternal(null, null);
		}

		public override void UpdateData()
		{
		}
	}
}
