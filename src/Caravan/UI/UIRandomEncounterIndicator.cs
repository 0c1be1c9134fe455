/*
 * A pooled map marker for one random encounter. UpdateData picks the icon by encounter type and
 * fades it in; it becomes clickable only after the fade-in completes. Each frame it cancels out
 * the map zoom and fades out once it is outside the caravan's sight radius or its lifetime ends.
 * The fade-out tween returns the object to the pool, where OnReturnedToPool resets it. A click
 * during quick travel while the caravan is alive fades the marker and spawns the encounter through
 * the route manager.
 */
using UnityEngine;

using elbeRo;
using Caravan.Encounter;
using Caravan.GameTime;

namespace Caravan.UI
{
	public class UIRandomEncounterIndicator : CachedMonoBehaviour
	{
		#region Unity Event Functions

		protected override void Awake()
		{
			base.Awake();
			// The tween configs are built once and reused for every fade of this pooled object.
			fadeOutConfig = new GoTweenConfig()
				.floatProp("alpha", 0.0f, false)
				.onComplete(tween =>
					{
						fading = false;
						GameObjectPool.ReturnToPool(gameObject);
					});

			fadeInConfig = new GoTweenConfig()
				.floatProp("alpha", 1.0f, false)
				.onComplete(tween =>
					{
						fading = false;
						canClick = true;
					});

			UIEventListener.Get(gameObject).onClick = HandleClicked;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// The lifetime is set from the current game time each time the object is enabled,
			// including each time it comes out of the pool.
			timeOfDestruction = GameTimeManager.Instance.Time + CaravanTime.FromHours(GameSettings.RandomEncounterLifetime.RandomRange(false));
		}

		protected void LateUpdate()
		{
			float mapScale = mapView.cachedTransform.localScale.x;
			// Using the inverse of the map scale keeps the icon the same size on screen; at map
			// scale 2, the icon is scaled to 0.5.
			cachedTransform.localScale = Vector3.one / mapScale;

			// Fade out once the indicator is outside the
			// caravan's sight radius or its lifetime is over.
			float revealRadius = LocalPlayer.Instance.Record.CaravanRecord.GetSightRadius();
			// The squared distance is compared with the squared radius, which avoids a square
			// root; a radius of 10 gives a threshold of 100.
			float mapDistance = (caravanIndicator.localPosition - cachedTransform.localPosition).sqrMagnitude;
			// fading is also true during the fade-in, so neither this check nor FadeOut can start
			// a fade-out until the icon is fully shown.
			if (!fading) {
				if (mapDistance > (revealRadius * revealRadius) || GameTimeManager.Instance.Time >= timeOfDestruction) {
					FadeOut();
				}
			}
		}

		#endregion

		#region Methods

		public void UpdateData(RandomEncounterSettings newSettings, UIMapView map)
		{
			settings = newSettings;
			mapView = map;
			switch (settings.Type) {
				case RandomEncounterType.Accident:
					sprite.ApplySerializedSprite(accidentSprite);
					break;

				case RandomEncounterType.Fight:
					sprite.ApplySerializedSprite(fightSprite);
					break;

				case RandomEncounterType.SpecialPlace:
					sprite.ApplySerializedSprite(specialPlaceSprite);
					break;

				case RandomEncounterType.TravellingPersons:
					sprite.ApplySerializedSprite(travellingPersonsSprite);
					break;

				case RandomEncounterType.Treasure:
					sprite.ApplySerializedSprite(treasureSprite);
					break;

				default:
					sprite.ApplySerializedSprite(questionMarkSprite);
					break;
			}

			sprite.alpha = 0.0f;
			canClick = false;
			fading = true;
			Go.to(sprite, 1.0f, fadeInConfig);
		}

		void HandleClicked(GameObject go)
		{
			if (canClick && LocalPlayer.Instance.Record.CaravanRecord.MovementState == CaravanMovementState.QuickTravel && LocalPlayer.Instance.Record.CaravanRecord.IsAlive) {
				canClick = false;
				FadeOut();
				if (settings != null) {
					Caravan.Encounter.EncounterInstance encounterInstance = Caravan.Graphics.RouteManager.Instance.SpawnRandomEncounter(settings);
				}
			}
		}

		public void FadeOut()
		{
			if (!fading) {
				Go.killAllTweensWithTarget(sprite);
				fading = true;
				Go.to(sprite, 1.0f, fadeOutConfig);
			}
		}

		void OnReturnedToPool()
		{
			settings = null;
			canClick = false;
			fading = false;
			sprite.alpha = 0.0f;
		}

		#endregion

		#region Fields

		[SerializeField]
		UISprite sprite;
		[VerifyNotNull]
		[SerializeField]
		Transform caravanIndicator;

		[SerializeField]
		SerializedSprite naturalPhenomenonSprite;
		[SerializeField]
		SerializedSprite magicalEventSprite;
		[SerializeField]
		SerializedSprite specialPlaceSprite;
		[SerializeField]
		SerializedSprite treasureSprite;
		[SerializeField]
		SerializedSprite travellingPersonsSprite;
		[SerializeField]
		SerializedSprite fightSprite;
		[SerializeField]
		SerializedSprite accidentSprite;
		[SerializeField]
		SerializedSprite questionMarkSprite;

		RandomEncounterSettings settings;

		bool canClick;
		bool fading;
		GoTweenConfig fadeOutConfig;
		GoTweenConfig fadeInConfig;

		CaravanTime timeOfDestruction;

		UIMapView mapView;

		#endregion
	}
}
