/*
 * Draws one world-map route as a spline and keeps its visibility in step with save data. A route
 * counts as visible only when its own record and the encounter records of both end markers
 * validate. UpdateVisibility either snaps to that state or animates to it: a coroutine reveals the
 * line along the spline, or a Go tween fades alpha out and then disables the renderer. Player
 * initialized and shutdown events set the state without animation. OnDisable cancels any animation
 * in progress and applies the final state. Select and Deselect swap the color, and GetPointOnRoute
 * samples the spline in world space.
 */
using UnityEngine;

using elbeRo;
using Caravan.Encounter;
using Caravan.GameTime;
using Caravan.Graphics;
using Caravan.Path;
using Caravan.Rendering;
using Caravan.Route;
using Caravan.WorldMap;
using System.Collections;
using System.Collections.Generic;

namespace Caravan.UI
{
	[AddComponentMenu("Caravan/UI/HUD/MapView: Route")]
	public class UIMapViewRoute : CachedMonoBehaviour
	{
		#region Properties

		public RouteSettings RouteSettings
		{
			get { return routeSettings; }
		}

		public bool IsReversed
		{
			get { return isReversed; }
		}

		#endregion

		#region Methods

		#region Unity Event Functions

		protected override void Awake()
		{
			base.Awake();
			splineRenderer = GetComponent<elbeRo.Rendering.SplineRenderer>();
			splineRenderer.Color = routeColor;
			splineRenderer.enabled = false;
			// The route starts hidden and stays hidden until the player initialized event or a
			// later UpdateVisibility decides otherwise.
			isVisible = false;

			EventSystem.Instance.AddListener<PlayerInitializedEvent>(HandlePlayerInitializedEvent);
			EventSystem.Instance.AddListener<PlayerShutdownEvent>(HandlePlayerShutdownEvent);
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			// Visibility is only evaluated after the local player is initialized; before that, the
			// initialized event takes care of it.
			if (LocalPlayer.Instance.IsInitialized) {
				UpdateVisibility();
			}
		}

		void OnDisable()
		{
			// Stops any fade or reveal so a re-enable does not resume a half-finished animation,
			// then shows or hides the route as it should end and restores the plain selection color.
			Go.killAllTweensWithTarget(splineRenderer);
			if (revealCoroutine != null) {
				revealCoroutine.KillCoroutine();
				revealCoroutine = null;
			}

			splineRenderer.enabled = isVisible;
			splineRenderer.ColorCallback = null;
			splineRenderer.Color = isSelected ? selectedColor : routeColor;
		}

		void OnDestroy()
		{
			if (!IsApplicationShuttingDown) {
				EventSystem.Instance.RemoveListener<PlayerInitializedEvent>(HandlePlayerInitializedEvent);
				EventSystem.Instance.RemoveListener<PlayerShutdownEvent>(HandlePlayerShutdownEvent);
			}
		}

		#endregion

		public void Init()
		{
			if (LocalPlayer.Instance.IsInitialized) {
				UpdateVisibility(false);
			}
		}

		public void Select()
		{
			isSelected = true;

			if (splineRenderer) {
				splineRenderer.Color = selectedColor;
			}
		}

		public void Deselect()
		{
			isSelected = false;

			if (splineRenderer) {
				splineRenderer.Color = routeColor;
			}
		}

		/// <summary>
		/// Any running fade or reveal is cancelled first so two animations never write the color at
		/// once. If the world map cannot find both markers, the route is treated as not visible.
		/// </summary>
		public void UpdateVisibility(bool tween = true)
		{
			Go.killAllTweensWithTarget(splineRenderer);
			if (revealCoroutine != null) {
				revealCoroutine.KillCoroutine();
				revealCoroutine = null;
			}

			bool visible = false;
			if (routeSettings) {
				record = RouteUtility.CreateOrLoadRecord(routeSettings);

				MarkerSettings from, to;
				if (GameSettings.WorldMap.FindMarkers(record.Settings, out from, out to)) {
					EncounterRecord fromRecord = EncounterUtility.CreateOrLoadRecord(from);
					EncounterRecord toRecord = EncounterUtility.CreateOrLoadRecord(to);
					visible = record.Validate() && fromRecord.Validate() && toRecord.Validate();
				}
			}

			if (tween) {
				// An animation runs only when the state changes. Hidden to visible reveals the
				// line over 2 seconds; visible to hidden fades alpha over 2 seconds and disables
				// the renderer at the end. isVisible takes the target value at once, so a second
				// call during the animation compares against the new state.
				if (visible && !isVisible) {
					splineRenderer.enabled = true;
					revealCoroutine = Coroutine.Create(RevealRoute(2.0f, false, isSelected ? selectedColor : routeColor, Color.clear));
				} else if (!visible && isVisible) {
					Color endColor = isSelected ? selectedColor : routeColor;
					endColor.a = 0.0f;
					Go.to(splineRenderer, 2.0f,
						new GoTweenConfig()
						.colorProp("Color", endColor)
						.onComplete((t) => { splineRenderer.enabled = false; }));
				}

				isVisible = visible;
			} else {
				splineRenderer.Color = isSelected ? selectedColor : routeColor;
				splineRenderer.enabled = visible;
				isVisible = visible;
			}
		}

		public Vector3 GetPointOnRoute(float t, bool reversed)
		{
			if (splineRenderer) {
				// XOR flips the direction when exactly one of the request and the route's own
				// setting is reversed. For example, t = 0.25 with reversed true on a non-reversed
				// route samples 0.75, while with both reversed it samples 0.25.
				Vector3 pointOnSpline = splineRenderer.GetPointOnPath((reversed ^ isReversed) ? 1.0f - t : t);
				return cachedTransform.TransformPoint(pointOnSpline);
			}
			return Vector3.zero;
		}

		/// <summary>
		/// Colors each vertex by its spline parameter. With backwards false, points at or below
		/// countUp / duration get startColor and the rest get endColor, so the line grows from its
		/// start; at 0.5 s of 2 s, the first quarter is drawn. SetVerticesDirty makes the callback
		/// run again every frame. The loop continues while countUp is at most duration, so one
		/// frame covers the whole line before the callback is removed.
		/// </summary>
		IEnumerator RevealRoute(float duration, bool backwards, Color startColor, Color endColor)
		{
			float countUp = 0.0f;
			splineRenderer.Color = startColor;
			splineRenderer.ColorCallback = t =>
				{
					if (backwards) {
						return (t < 1.0f - (countUp / duration)) ? endColor : startColor;
					}
					return (t > (countUp / duration)) ? endColor : startColor;
				};

			while (countUp <= duration) {
				countUp += Time.deltaTime;
				splineRenderer.SetVerticesDirty();
				yield return null;
			}

			splineRenderer.ColorCallback = null;
		}


		void HandlePlayerInitializedEvent(PlayerInitializedEvent @event)
		{
			if (routeSettings) {
				record = RouteUtility.CreateOrLoadRecord(routeSettings);

				MarkerSettings from, to;
				if (GameSettings.WorldMap.FindMarkers(record.Settings, out from, out to)) {
					EncounterRecord fromRecord = EncounterUtility.CreateOrLoadRecord(from);
					EncounterRecord toRecord = EncounterUtility.CreateOrLoadRecord(to);
					isVisible = record.Validate() && fromRecord.Validate() && toRecord.Validate();
				}
			}
			splineRenderer.Color = routeColor;
			splineRenderer.enabled = isVisible;
		}

		void HandlePlayerShutdownEvent(PlayerShutdownEvent @event)
		{
			// The callback is cleared as well so no partly revealed coloring carries over to the
			// next session.
			isVisible = false;
			splineRenderer.Color = routeColor;
			splineRenderer.enabled = false;
			splineRenderer.ColorCallback = null;
		}

		#endregion

		#region Fields

		[VerifyNotNull]
		[SerializeField] RouteSettings routeSettings;
		[SerializeField] bool isReversed;
		[SerializeField] Color routeColor;
		[SerializeField] Color selectedColor;

		Coroutine revealCoroutine;

		WorldMapMarker toMarker;
		WorldMapMarker fromMarker;
		elbeRo.Rendering.SplineRenderer splineRenderer;

		RouteRecord record;

		bool isVisible = true;
		bool isSelected;

		#endregion
	}
}
