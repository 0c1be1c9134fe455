using System;
using System.Collections.Generic;

namespace elbeRo.UI.Menu
{
	/// <summary>
	/// Opens and closes the menus under it, found by their GameObject's name, inactive ones too.
	/// </summary>
	public class MenuManager : MonoBehaviourSingleton<MenuManager>
	{
		private Dictionary<string, UIMenu> menus;

		private Dictionary<string, UIMenu> Menus
		{
			get
			{
				if (this.menus == null)
				{
					this.menus = new Dictionary<string, UIMenu>();

					foreach (var menu in GetComponentsInChildren<UIMenu>(true))
					{
						this.menus[menu.cachedGameObject.name] = menu;
					}
				}

				return this.menus;
			}
		}

		public UIMenu GetMenu(string menuName)
		{
			UIMenu menu;
			return this.Menus.TryGetValue(menuName, out menu) ? menu : null;
		}

		/// <summary>
		/// Opens the menu, after closing the open ones when asked to, then calls onComplete.
		/// </summary>
		public void ActivateMenu(string menuName, Action onComplete, MenuDeactivationType deactivationType)
		{
			var menu = this.GetMenu(menuName);

			if (deactivationType == MenuDeactivationType.Deactivate)
			{
				foreach (var open in this.Menus.Values)
				{
					if (open != menu)
					{
						this.DeactivateMenuImmediately(open);
					}
				}
			}

			NGUITools.SetActive(menu.cachedGameObject, true);

			if (onComplete != null)
			{
				onComplete();
			}
		}

		public void DeactivateMenu(string menuName)
		{
			this.DeactivateMenuImmediately(this.GetMenu(menuName));
		}

		public void DeactivateMenuImmediately(UIMenu menu)
		{
			NGUITools.SetActive(menu.cachedGameObject, false);
		}
	}
}
