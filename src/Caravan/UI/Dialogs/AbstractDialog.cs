using UnityEngine;

namespace Caravan.UI.Dialogs
{
	/// <summary>
	/// A dialog: shown while its object is active. IsHiding is true from a Hide (and before the
	/// first show) until the next show.
	/// </summary>
	public abstract class AbstractDialog<T> : MonoBehaviourSingleton<T> where T : AbstractDialog<T>
	{
		private bool isHiding = true;

		public bool IsHiding
		{
			get { return this.isHiding; }
		}

		public abstract void UpdateData();

		/// <summary>
		/// Shows the dialog, fills it through UpdateData, then calls onComplete. The data is not
		/// used by the dialogs here.
		/// </summary>
		protected void ShowInternal(System.Action onComplete, object data)
		{
			this.isHiding = false;
			NGUITools.SetActive(this.cachedGameObject, true);
			this.UpdateData();

			if (onComplete != null)
			{
				onComplete();
			}
		}

		/// <returns>True when the dialog was shown and is now hidden.</returns>
		public virtual bool Hide(System.Action onComplete = null)
		{
			if (this.isHiding)
			{
				return false;
			}

			this.isHiding = true;
			NGUITools.SetActive(this.cachedGameObject, false);

			if (onComplete != null)
			{
				onComplete();
			}

			return true;
		}

		protected virtual void Update()
		{
		}
	}
}
