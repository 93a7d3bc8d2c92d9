/*
 * Builds a small menu scene in code and runs it headless for five simulated seconds, printing what
 * the camera and the cloud spawner did. Build creates everything under one inactive root, fills
 * each component's fields, and only then activates the root. Run builds the scene, loads it, steps
 * the engine and reports once per second. Cloud.All is the shared state that lets Run count the
 * live clouds without holding references to them.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using UltimateSurvival;
using UnityEngine;
using Velnotia.Config;

namespace Example
{
    // The component of the menu's cloud prefab; the live clouds are counted.
    public class Cloud : MonoBehaviour
    {
        /// <summary>
        /// Shared by every Cloud: Awake adds the instance and OnDestroy removes it, so the count is
        /// the number of clouds currently alive.
        /// </summary>
        public static readonly List<Cloud> All = new List<Cloud>();

        void Awake()
        {
            All.Add(this);
        }

        void OnDestroy()
        {
            All.Remove(this);
        }
    }

    // Unity's part for the menu scene: its objects, a few seconds of frames, and what it shows.
    public class MenuScene
    {
        public GameObject Root;
        public Camera Camera;
        public UIElementRorator Model;

        // The moving camera with the configured cull distances, the turnable model and the clouds.
        public static MenuScene Build()
        {
            var scene = new MenuScene { Root = new GameObject("Menu") };
            // The root starts inactive so the added components do not wake before their fields are
            // set below; activating it last wakes them already configured.
            scene.Root.SetActive(false);
            var root = scene.Root.transform;
            GameScene.Add<GameController>(root, "GameController").CameraConfigDataHolder =
                Resources.Load<CameraConfigDataHolder>("Scriptables/CameraConfig");
            scene.Camera = GameScene.Add<Camera>(root, "Camera");
            scene.Camera.gameObject.AddComponent<MoveCamera>().speed = 10f;
            scene.Camera.gameObject.AddComponent<CameraConfigBehaviour>();
            scene.Model = GameScene.Add<UIElementRorator>(root, "Model");
            GameScene.Set(scene.Model, "m_rotationSpeed", 50f);

            var box = GameScene.Child(root, "Box").transform;
            box.localScale = new Vector3(20f, 4f, 10f);
            var prefabs = GameScene.Child(root, "Prefabs");
            // The prefab holder stays inactive, so the template Cloud never wakes and is never
            // counted in Cloud.All.
            prefabs.SetActive(false);
            var spawner = GameScene.Add<CloudSpawner>(root, "Clouds");
            GameScene.Set(spawner, "_cloudPrefabs", new[] { GameScene.Add<Cloud>(prefabs.transform, "Cloud").gameObject });
            GameScene.Set(spawner, "_spawnBox", box);
            GameScene.Set(spawner, "_initialCount", 3);
            GameScene.Set(spawner, "_minTime", 2f);
            GameScene.Set(spawner, "_maxTime", 2f);
            scene.Root.SetActive(true);
            return scene;
        }

        public static void Run()
        {
            var scene = Build();
            EngineHost.LoadScene("Menu");
            // One frame is stepped before the camera is read, so the added components have run
            // once.
            EngineHost.Step();
            var cull = scene.Camera.layerCullDistances;
            Console.WriteLine("Menu scene");
            Console.WriteLine("Camera cull distances: layer 8 " + cull[8] + ", layer 9 " + cull[9]);
            for (var second = 1; second <= 5; second++)
            {
                EngineHost.Run(1f);
                Console.WriteLine(second + " s: camera x " + scene.Camera.transform.position.x.ToString("0.0")
                    + ", field of view " + scene.Camera.fieldOfView.ToString("0.0") + ", clouds " + Cloud.All.Count);
            }
            EngineHost.Quit();
        }
    }
}
