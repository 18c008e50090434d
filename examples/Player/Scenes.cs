// The host's part of the scenes: engine scenes are not written, so the root objects of each scene
// are built here, with the app's own classes, when the engine asks for the scene.
using System;
using GoPlane;
using GoPlane.View;
using GoPlaneAssets.Scripts.View;
using NorsaRia.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds each scene's root objects in code and attaches the app's components to them, wiring
    /// their fields by hand.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// An unknown name prints a message and builds nothing, so the scene stays empty.
        /// </summary>
        public static void Build(string name)
        {
            switch (name)
            {
                case "GiftLoading": GiftLoading(); break;
                case "MainScene": MainScene(); break;
                case "StarterSpin": StarterSpin(); break;
                case "GoPlane": GoPlaneScene(); break;
                case "Demo": DemoScene(); break;
                default: Console.WriteLine("no such scene: " + name); break;
            }
        }

        /// <summary>
        /// SetParent with false keeps the new child's local position instead of its world position.
        /// Passing active false lets a caller fill in fields before the object is switched on.
        /// </summary>
        static GameObject Make(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Makes a new object holding just this one component, so each component gets a child of
        /// its own.
        /// </summary>
        static T Add<T>(string name, Transform parent = null) where T : Component
        {
            return Make(name, parent).AddComponent<T>();
        }

        static Text Label(string name, Transform parent, string text = "")
        {
            var label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        static Button Button(string name, Transform parent, UnityEngine.Events.UnityAction onClick = null)
        {
            var button = Add<Button>(name, parent);
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>
        /// The sprite name is loaded from Resources/Sprites. A null name leaves the renderer
        /// without a sprite.
        /// </summary>
        static SpriteRenderer Sprite(string name, Transform parent, string sprite = null)
        {
            var renderer = Add<SpriteRenderer>(name, parent);
            if (sprite != null) renderer.sprite = Resources.Load<Sprite>("Sprites/" + sprite);
            return renderer;
        }

        /// <summary>
        /// Each root object is named after the component it carries, since messages sent by object
        /// name, such as the "native" command, must find these names.
        /// </summary>
        static void GiftLoading()
        {
            Make("GiftNativeAdsBridge").AddComponent<GiftNativeAdsBridge>();
            Make("AppUnityBridge").AddComponent<GiftCore.General.AppUnityBridge>();
            Make("AppsFlyerTrackerCallbacks").AddComponent<AppsFlyerTrackerCallbacks>();
            Make("GiftAppLaunchControl").AddComponent<GiftAppLaunchControl>();
        }

        /// <summary>
        /// UIRoot is left empty here, and CommonController is the only component added.
        /// </summary>
        static void MainScene()
        {
            Make("UIRoot");
            Make("CommonController").AddComponent<CommonController>();
        }

        static void StarterSpin()
        {
            Make("UIRoot");
            // The clone is renamed to the plain prefab name so that Find, and so "tap", can reach
            // it by that name.
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/UIStartupSpinWindow")).name = "UIStartupSpinWindow";
        }

        static void DemoScene()
        {
            // The root starts inactive, gets its four buttons assigned, and is only then switched
            // on, so Demo already has its fields when it is enabled.
            var root = Make("Demo", null, false);
            var demo = root.AddComponent<Demo>();
            demo.LoadVideoButton = Button("LoadVideoButton", root.transform);
            demo.PlayVideoButton = Button("PlayVideoButton", root.transform);
            demo.LoadInterstitialsButton = Button("LoadInterstitialsButton", root.transform);
            demo.PlayInterstitialsButton = Button("PlayInterstitialsButton", root.transform);
            root.SetActive(true);
        }

        /// <summary>The good-user game: a plane steered by dragging, entities around it, and its UI.</summary>
        static void GoPlaneScene()
        {
            // Templates that the scene instantiates; kept under an inactive root like prefab assets.
            var prefabs = Make("Prefabs", null, false).transform;
            // Templates sit under an inactive root, so Find and Show, which keep only objects
            // active in the hierarchy, never list or tap them.
            var airship = Make("Airship", prefabs);
            Sprite("Body", airship.transform, "airship");
            airship.AddComponent<CircleCollider2D>().radius = 0.3f;
            var missile = Make("Missile", prefabs);
            missile.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/missile");
            missile.AddComponent<MissileComponent>();
            missile.AddComponent<AIFollow>();
            missile.AddComponent<CircleCollider2D>().radius = 0.3f;
            var indicator = Make("EnergyIndicator", prefabs);
            indicator.AddComponent<SpriteRenderer>();
            Sprite("Energy", indicator.transform, "energy");
            var energy = Make("Energy", prefabs);
            energy.AddComponent<SpriteRenderer>();
            energy.AddComponent<CircleCollider2D>().radius = 0.5f;
            // The energy template carries the indicator template, presumably to make a marker for
            // each energy it spawns.
            energy.AddComponent<IndicatorComponent>().spritePrefab = indicator;
            var lightning = Make("Lightning", prefabs);
            lightning.AddComponent<SpriteRenderer>();
            var skill = Make("EnergySkill", prefabs);
            skill.AddComponent<CircleCollider2D>().radius = 3f;
            var skillAnimation = skill.AddComponent<EnergySkillAnimation>();
            skillAnimation.ring1 = Make("Ring1", skill.transform).transform;
            skillAnimation.ring2 = Make("Ring2", skill.transform).transform;
            skillAnimation.ring3 = Make("Ring3", skill.transform).transform;
            // The lightning template is the only entry in the animation's lightnings array.
            skillAnimation.lightnings = new[] { lightning };

            var camera = Make("Main Camera", null, false);
            // The orthographic size sets the half height of the view in world units.
            camera.AddComponent<Camera>().orthographicSize = 5;

            var plane = Make("Plane", null, false);
            plane.AddComponent<CircleCollider2D>().radius = 0.5f;
            Sprite("Wing", plane.transform, "wing");
            Sprite("EnergyLevel", plane.transform, "energyLevel0");
            // Protect starts inactive under the plane, while its component and renderer are
            // already wired for when it is turned on.
            var protect = Make("Protect", plane.transform, false);
            var protectComponent = protect.AddComponent<ProtectComponent>();
            protectComponent.SpriteRenderer = protect.AddComponent<SpriteRenderer>();
            plane.AddComponent<PlaneController>().ProtectComponent = protectComponent;
            plane.AddComponent<GetEnergy>().skillPrefabs = skill;

            var clouds = Make("CloudControl", null, false);
            var cloud = Make("Cloud", prefabs);
            cloud.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/cloud");
            var cloudComponent = Add<CloudComponent>("Clouds", clouds.transform);
            // The cloud template shares the prefab root with the others, while CloudComponent
            // lives under the CloudControl root.
            cloudComponent.cloudPrefabs = new[] { cloud };
            cloudComponent.skillSprite = Resources.Load<Sprite>("Sprites/cloud_skill");
            clouds.AddComponent<CloudController>().CloudComponents = new[] { cloudComponent };

            var entities = Make("EntityController", null, false);
            var entityController = entities.AddComponent<EntityController>();
            entityController.airshipPrefabs = new[] { airship };
            entityController.missilePrefabs = missile;
            entityController.energyPrefabs = energy;
            // The controller gets the live plane itself rather than a template.
            entityController.planeObj = plane;

            var canvas = Make("Canvas", null, false);
            var ui = canvas.AddComponent<UIController>();
            ui.Plane = plane;
            var coins = Make("Coins", canvas.transform);
            coins.AddComponent<MoneyComponent>().coinsText = Label("CoinsText", coins.transform);

            var fever = Make("Fever", canvas.transform);
            Label("CombosCountText", fever.transform);
            // The Score label carries its own ScoreComponent on the same object.
            Label("Score", canvas.transform).gameObject.AddComponent<ScoreComponent>();
            fever.AddComponent<CombosComponent>();
            ui.FeverView = fever;

            // The score, settings, shop and skin windows start inactive and are switched on later
            // by their views.
            var score = Make("ScoreView", canvas.transform, false);
            var scoreWindow = score.AddComponent<ScoreWindow>();
            scoreWindow.topScore = Label("TopScore", score.transform);
            scoreWindow.bottomScore = Label("BottomScore", score.transform);
            // Each button listener is bound to a method on its window's component, so these
            // components must exist before the buttons are made.
            Button("CoolButton", score.transform, scoreWindow.OnCoolClick);
            ui.ScoreView = score;

            var settings = Make("SettingView", canvas.transform, false);
            var settingView = settings.AddComponent<SettingView>();
            Button("FeedbackButton", settings.transform, settingView.OnFeedbackClick);
            Button("BackButton", settings.transform, settingView.OnBackClick);

            var iap = Make("IapWindow", canvas.transform, false);
            var iapWindow = iap.AddComponent<IapWindow>();
            iapWindow.ProductGrid = Make("ProductGrid", iap.transform);
            iapWindow.PurchaseItemPrefab = Resources.Load<GameObject>("Prefabs/GoPlane/PurchaseItem");
            Button("FreeCoinsButton", iap.transform, iapWindow.OnGetFreeCoinsClick);
            Button("CloseButton", iap.transform, iapWindow.OnCloseClick);

            var skins = Make("SkinView", canvas.transform, false);
            var skinView = skins.AddComponent<SkinView>();
            skinView.SkinGrid = Make("SkinGrid", skins.transform);
            skinView.PlaneSkinPrefab = Resources.Load<GameObject>("Prefabs/GoPlane/PlaneSkinItem");
            // GetMoreWindow is an inactive child inside the inactive SkinView, so it stays hidden
            // even after SkinView is shown.
            var getMore = Make("GetMoreWindow", skins.transform, false);
            var getMoreWindow = getMore.AddComponent<PlaneGetMoreWindow>();
            getMoreWindow.WatchVideoDesc = Label("WatchVideoDesc", getMore.transform);
            Button("WatchVideoButton", getMore.transform, getMoreWindow.OnWatchVideoButtonClick);
            // This is the second CloseButton, the first being under IapWindow. A bare "tap
            // CloseButton" picks the newest active one, so "GetMoreWindow/CloseButton" names this
            // one explicitly.
            Button("CloseButton", getMore.transform, getMoreWindow.OnCloseClick);
            skinView.ShowMoreWindow = getMore;
            Button("BackButton", skins.transform, skinView.OnBackButtonClick);
            Button("GetCoinsButton", skins.transform, skinView.OnGetCoinsButtonClick);
            // The shop button switches IapWindow on directly instead of calling a method of a
            // view.
            Button("ShopButton", skins.transform, () => iap.SetActive(true));

            var home = Make("HomeView", canvas.transform, false);
            var homeView = home.AddComponent<HomeView>();
            // PlayButton gets no listener here; HomeView only receives a reference to it.
            homeView.PlayButton = Button("PlayButton", home.transform);
            homeView.SkinView = skins;
            homeView.SettingView = settings;
            Button("StoreButton", home.transform, homeView.OnStoreClick);
            Button("SettingButton", home.transform, homeView.OnSettingClick);
            ui.HomeView = home;

            // Roots are switched on only after every reference between them has been set, in the
            // order listed here: camera, plane, clouds, entities, then canvas.
            foreach (var root in new[] { camera, plane, clouds, entities, canvas })
                root.SetActive(true);
        }
    }
}
