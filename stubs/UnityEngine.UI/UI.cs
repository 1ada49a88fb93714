// Stand-in for UnityEngine.UI (Button, Toggle, Image, Text, InputField, layout types) and for UnityEngine's
// CanvasGroup and RectTransformUtility: plain state with their events; nothing is drawn or laid out. Not the real engine.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        // Off when the selectable itself or a CanvasGroup on it or above it is not interactable.
        public virtual bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool on;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }

        // Would size the rect to the sprite's pixel size; placeholder sprites carry no size, so the rect keeps its own.
        public virtual void SetNativeSize()
        {
        }
    }

    public class Text : MaskableGraphic
    {
        private string value = "";

        public virtual string text
        {
            get => value;
            set => this.value = value ?? "";
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string value = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        // Setting the text from code raises onValueChanged when it changes, as in Unity.
        public string text
        {
            get => value;
            set
            {
                string next = value ?? "";
                if (next == this.value)
                {
                    return;
                }
                this.value = next;
                onValueChanged.Invoke(next);
            }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }

    public class LayoutRebuilder
    {
        // There is no layout here, so there is nothing to rebuild.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }

    public static class RectTransformUtility
    {
        // The world point on the rect's plane under the screen point: through the camera when there is one,
        // else the screen point itself (an overlay canvas).
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
            worldPoint.z = rect.position.z;
            return true;
        }
    }
}
