using System.Collections;
using Velnotia.Localization;
using Velnotia.Shop;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityLogger;
using System.Linq;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Velnotia.UI
{
    public class ItemInspectorUIController : AbstractUIController
    {
        private static readonly ILog Log;
        [Range(0.1f, 1f)]
        [SerializeField] float waitTime;
        [SerializeField] TextMeshProUGUI _title;
        [SerializeField] TextMeshProUGUI _description;

        Canvas m_Canvas;
        RectTransform m_ParentCanvasRT;
        RectTransform _rootRT;
        Rect _screenRect;
        #region statics

        public static ItemInspectorUIController I;

#if UNITY_EDITOR
        [MenuItem("Window/Custom/Inspector %#d", false, 1)]
        public static void InspectorMenu()
        {
            I.Open();
        }
#endif

        static ItemInspectorUIController()
        {
            Log = LogManager.GetLogger("ItemInspectorUIController");
            Log.Color = Color.cyan;
        }

        #endregion

        #region builtIn

        void Awake()
        {
            if (I != null && I != this) {
                Destroy(this);
                return;
            }
            I = this;
        }

        void Start()
        {
            m_Canvas = MonoSingleton<GUIController>.Instance.Canvas;
            m_ParentCanvasRT = m_Canvas.GetComponent<RectTransform>();
            _screenRect = new Rect(0, 0, Screen.width, Screen.height);
            _rootRT = Root.GetComponent<RectTransform>();
            Slot.OnPointerDownAction += OnSlotDownAction;
        }

        void OnDestroy()
        {
            Slot.OnPointerDownAction -= OnSlotDownAction;
        }
        #endregion

        #region public
        void HandlePointerDown(RectTransform rectTransform, PointerEventData data, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                StopAllCoroutines();
                Close();
                return;
            }
            StopAllCoroutines();
            StartCoroutine(WaitAndShow(rectTransform, data, name));
        }

        void OnSlotDownAction(RectTransform rectTransform, PointerEventData data, SavableItem item)
        {
            if (item == null)
            {
                StopAllCoroutines();
                Close();
                return;
            }
            HandlePointerDown(rectTransform, data, item.Name);
        }

        IEnumerator WaitAndShow(RectTransform rectTransform, PointerEventData data, string name)
        {
            yield return new WaitForSeconds(waitTime);
            Show(rectTransform, data, name);
        }

        public void Show(RectTransform rectTransform, PointerEventData data, string itemName)
        {
            var strings = LocalizerUtils.GetTitleAndDesc(itemName);
            _title.text = LocalizerUtils.GetName(itemName);
            _description.text = strings.Desc;
            Open();

            Camera cam = data.pressEventCamera;
            LayoutRebuilder.ForceRebuildLayoutImmediate(_rootRT);

            Vector3 fromWorldPointToScreenPoint = cam.WorldToScreenPoint(rectTransform.transform.position);
            Vector2 localScreenPoint;

            // convert it from the screen point to the parent canvas's local point
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_ParentCanvasRT,
                                                                        fromWorldPointToScreenPoint,
                                                                        cam,
                                                                        out localScreenPoint))
            {
                ShowInCorrectPoint(localScreenPoint, rectTransform, cam);
            }
            Open();
        }


        void ShowInCorrectPoint(Vector2 slotPoint, RectTransform rectTransform, Camera cam)
        {
            float rectTHeight = rectTransform.rect.height;
            float rectTWidth = rectTransform.rect.width;

            LayoutRebuilder.ForceRebuildLayoutImmediate(_rootRT);

            var inspectorHeight = (rectTHeight * 0.5f) + _rootRT.rect.height * 0.5f;

            var inspectorWidth = (rectTWidth * 0.5f) + _rootRT.rect.width * 0.5f;

            var onTopPoint = new Vector2(slotPoint.x, slotPoint.y + inspectorHeight);
            var onRightPoint = new Vector2(slotPoint.x + inspectorWidth, slotPoint.y);
            var onBottomPoint = new Vector2(slotPoint.x, slotPoint.y - inspectorHeight);
            var onLeftPoint = new Vector2(slotPoint.x - inspectorWidth, slotPoint.y);
            var points = new List<Vector2>() { onTopPoint, onRightPoint, onBottomPoint, onLeftPoint };
            foreach (var point in points)
            {
                _rootRT.localPosition = point;
                var corners = new Vector3[4];
                _rootRT.GetWorldCorners(corners);
                var screenCorners = new Vector3[4];
                for (int k = 0; k < corners.Length; k++)
                {
                    screenCorners[k] = cam.WorldToScreenPoint(corners[k]);
                }
                if (IsInScreenRect(screenCorners))
                {
                    break;
                }
            }
        }

        bool IsInScreenRect(Vector3[] corners)
        {
            return corners.All(corner => _screenRect.Contains(corner));
        }
        #endregion
    }
}
