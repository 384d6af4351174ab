// Stand-in for the Unity engine's uGUI (UnityEngine.UI) and its canvas types (the engine is a host
// these machines lack). Nothing is drawn: the components keep their state, clicks run their events,
// and the text rendering shows what they hold.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Font : Object
    {
        public int fontSize { get; set; }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float scaleFactor = 1f;
        public float planeDistance = 100f;
        public bool overrideSorting;
        public int sortingOrder;
        public string sortingLayerName;
        public bool pixelPerfect;

        public Canvas rootCanvas
        {
            get
            {
                var top = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var c = t.gameObject.FindComponent(typeof(Canvas)) as Canvas;
                    if (c != null) top = c;
                }
                return top;
            }
        }

        /// <summary>
        /// Does nothing in this stub; Unity rebuilds layout and canvases here.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public sealed class CanvasRenderer : Component
    {
        /// <summary>
        /// Color and alpha are dropped and GetAlpha always gives 1; Unity's CanvasRenderer stores
        /// them.
        /// </summary>
        public void SetAlpha(float alpha) { }
        public float GetAlpha() { return 1f; }
        public void SetColor(Color color) { }
    }

    [Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset() { }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // A null camera takes the screen point as a world point, and the result is always
            // true; Unity returns false when the screen ray misses the rectangle's plane.
            Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform)), HostPlaceholderAs(typeof(Text))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual Material material { get { return m_Material; } set { m_Material = value; } }
        public Material materialForRendering { get { return material; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform { get { return (RectTransform)gameObject.AddComponent(typeof(RectTransform)); } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        public int depth { get { return transform.GetSiblingIndex(); } }
        /// <summary>
        /// No texture gives null here and in Image and RawImage; Unity falls back to a white
        /// texture.
        /// </summary>
        public virtual Texture mainTexture { get { return null; } }

        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetNativeSize() { }
        /// <summary>
        /// Sets the Graphic's own color at once, ignoring duration and useAlpha; Unity tweens the
        /// CanvasRenderer's color over the duration and leaves color as set.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { m_Color = targetColor; }
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { m_Color.a = alpha; }
    }

    public abstract class MaskableGraphic : Graphic
    {
        /// <summary>
        /// Defaults to false here; Unity's MaskableGraphic is maskable by default.
        /// </summary>
        public bool maskable { get; set; }
    }

    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] Font m_Font;
        [SerializeField] int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        /// <summary>
        /// supportRichText defaults to false and lineSpacing to 0 here; Unity's Text starts with
        /// rich text on and line spacing 1.
        /// </summary>
        public bool supportRichText { get; set; }
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; }
        public int resizeTextMaxSize { get; set; }
        public float lineSpacing { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }

        // A plain estimate: no font is measured.
        public virtual float preferredWidth { get { return m_Text.Length * m_FontSize * 0.5f; } }
        public virtual float preferredHeight { get { return (m_Text.Split('\n').Length) * m_FontSize * 1.2f; } }

        public override string HostDescribe() { return "\"" + m_Text + "\""; }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        [SerializeField] Sprite m_Sprite;
        [SerializeField] Type m_Type;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>
        /// Shares the sprite field, so setting it replaces sprite; in Unity it is a separate
        /// override that leaves sprite unchanged.
        /// </summary>
        public Sprite overrideSprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Type type { get { return m_Type; } set { m_Type = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public FillMethod fillMethod { get; set; }
        public bool fillClockwise { get; set; }
        public int fillOrigin { get; set; }
        public bool preserveAspect { get; set; }
        public override Texture mainTexture { get { return m_Sprite == null ? null : m_Sprite.texture; } }

        public override string HostDescribe() { return m_Sprite == null ? null : "sprite " + m_Sprite.name; }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get; set; }
        public override Texture mainTexture { get { return m_Texture; } }

        public override string HostDescribe() { return m_Texture == null ? null : "texture " + m_Texture.name; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour
    {
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; }
        public Vector2 effectDistance { get; set; }
    }

    public class Outline : Shadow
    {
    }

    #region Selectables

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray, colorMultiplier = 1f, fadeDuration = 0.1f };
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition
        {
            None = 0,
            ColorTint = 1,
            SpriteSwap = 2,
            Animation = 3
        }

        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
        public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
        public Transition transition { get; set; }
        /// <summary>
        /// transition defaults to None and colors to an all-zero block here; Unity starts with
        /// ColorTint and the default color block.
        /// </summary>
        public ColorBlock colors { get; set; }
        public Animator animator { get { return GetComponent<Animator>(); } }

        // Interactable unless it or a parent CanvasGroup says no.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.gameObject.FindComponent(typeof(CanvasGroup)) as CanvasGroup;
                if (g != null && g.enabled && !g.interactable) return false;
                if (g != null && g.ignoreParentGroups) break;
            }
            return true;
        }

        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }

        /// <summary>
        /// These pointer and selection handlers do nothing here, so a press neither selects the
        /// object nor tints it; Unity's Selectable selects on pointer down and runs its transition.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }

        public override string HostDescribe() { return IsInteractable() ? null : "not interactable"; }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }

        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }

        readonly List<Toggle> m_Toggles = new List<Toggle>();

        internal void Register(Toggle t) { if (!m_Toggles.Contains(t)) m_Toggles.Add(t); }

        internal void Unregister(Toggle t) { m_Toggles.Remove(t); }

        internal void NotifyToggleOn(Toggle t)
        {
            foreach (var other in m_Toggles.ToArray()) if (other != t) other.isOn = false;
        }

        public bool AnyTogglesOn() { return m_Toggles.Exists(t => t.isOn); }

        public void SetAllTogglesOff() { foreach (var t in m_Toggles.ToArray()) t.isOn = false; }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.Unregister(this);
                m_Group = value;
                if (m_Group != null) m_Group.Register(this);
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                // Turning off the only active toggle of a group without allowSwitchOff works
                // through this setter, since only Flip checks that; Unity's setter keeps it on.
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && m_Group != null) m_Group.NotifyToggleOn(this);
                // The graphic is enabled or disabled here; Unity cross-fades its alpha instead.
                if (graphic != null) graphic.enabled = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// Only stores the value, leaving group and graphic alone; Unity's version still updates
        /// both and skips just the event.
        /// </summary>
        public void SetIsOnWithoutNotify(bool value) { m_IsOn = value; }

        protected override void OnEnable()
        {
            if (m_Group != null) m_Group.Register(this);
        }

        void Flip()
        {
            if (!IsActive() || !IsInteractable()) return;
            if (m_IsOn && m_Group != null && !m_Group.allowSwitchOff) return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData) { Flip(); }

        public virtual void OnSubmit(BaseEventData eventData) { Flip(); }

        public override string HostDescribe() { return m_IsOn ? "on" : "off"; }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] float m_Value;

        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public float normalizedValue
        {
            get { return maxValue == minValue ? 0 : (m_Value - minValue) / (maxValue - minValue); }
            set { this.value = minValue + (maxValue - minValue) * value; }
        }

        public override string HostDescribe() { return m_Value.ToString(); }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        /// <summary>
        /// A plain field: no clamping to 0..1 and no onValueChanged call, unlike Unity's Scrollbar.
        /// </summary>
        public float value;
        public float size;
        public ScrollEvent onValueChanged = new ScrollEvent();
    }

    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType
        {
            Standard = 0,
            Autocorrected = 1,
            IntegerNumber = 2,
            DecimalNumber = 3,
            Alphanumeric = 4,
            Name = 5,
            EmailAddress = 6,
            Password = 7,
            Pin = 8,
            Custom = 9
        }

        public enum LineType
        {
            SingleLine = 0,
            MultiLineSubmit = 1,
            MultiLineNewline = 2
        }

        public enum InputType
        {
            Standard = 0,
            AutoCorrect = 1,
            Password = 2
        }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected string m_Text = "";
        [SerializeField, HostPlaceholderFill] Text m_TextComponent;
        [SerializeField, HostPlaceholderFill] Graphic m_Placeholder;

        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public OnValidateInput onValidateInput;
        public int characterLimit;
        public ContentType contentType;
        public LineType lineType;
        public InputType inputType;
        public TouchScreenKeyboardType keyboardType;
        public bool readOnly;
        public int caretPosition;
        public bool shouldHideMobileInput;

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; } }
        public bool isFocused { get; private set; }
        public bool multiLine { get { return lineType != LineType.SingleLine; } }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string value) { SetText(value, false); }

        void SetText(string value, bool notify)
        {
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (m_TextComponent != null) m_TextComponent.text = value;
            if (m_Placeholder != null) m_Placeholder.enabled = value.Length == 0;
            if (notify) onValueChanged.Invoke(value);
        }

        // Typing, as the host's keyboard: each character passes onValidateInput; a zero char is dropped.
        public void HostType(string typed)
        {
            // Only onValidateInput filters characters; contentType is not applied, whereas Unity
            // rejects, say, letters in an IntegerNumber field.
            var value = m_Text;
            foreach (var ch in typed)
            {
                var c = onValidateInput != null ? onValidateInput(value, value.Length, ch) : ch;
                if (c != '\0') value += c;
            }
            text = value;
        }

        public void ActivateInputField() { isFocused = true; }

        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }

        public void ForceLabelUpdate() { if (m_TextComponent != null) m_TextComponent.text = m_Text; }

        public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }

        /// <summary>
        /// Submit ends editing here; in Unity submitting an unfocused field activates it for
        /// editing.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData) { DeactivateInputField(); }

        public override string HostDescribe() { return "\"" + m_Text + "\"" + (isFocused ? " (focused)" : ""); }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;

            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField, HostPlaceholderFill] Text m_CaptionText;

        public DropdownEvent onValueChanged = new DropdownEvent();

        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
        public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }
        public Image captionImage { get; set; }

        public int value
        {
            get { return m_Value; }
            set
            {
                var v = Mathf.Clamp(value, 0, Math.Max(0, m_Options.Count - 1));
                if (v == m_Value) return;
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }

        public void SetValueWithoutNotify(int input)
        {
            m_Value = Mathf.Clamp(input, 0, Math.Max(0, m_Options.Count - 1));
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            // Only the caption text is refreshed; captionImage never gets the option's sprite,
            // which Unity sets.
            if (m_CaptionText != null) m_CaptionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
        }

        public void AddOptions(List<OptionData> list)
        {
            m_Options.AddRange(list);
            RefreshShownValue();
        }

        public void AddOptions(List<string> list)
        {
            foreach (var s in list) m_Options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void AddOptions(List<Sprite> list)
        {
            foreach (var s in list) m_Options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        /// <summary>
        /// Both are empty: no option list opens, unlike Unity, which builds a popup list.
        /// </summary>
        public void Show() { }
        public void Hide() { }

        public virtual void OnPointerClick(PointerEventData eventData) { Show(); }

        public override string HostDescribe()
        {
            return m_Value < m_Options.Count ? "\"" + m_Options[m_Value].text + "\" of " + m_Options.Count : "empty";
        }
    }

    #endregion

    #region Scrolling and layout

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public enum MovementType
        {
            Unrestricted = 0,
            Elastic = 1,
            Clamped = 2
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField, HostPlaceholderFill] RectTransform m_Content;
        [SerializeField, HostPlaceholderFill] RectTransform m_Viewport;
        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0, 1);

        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public float elasticity = 0.1f;
        public bool inertia = true;
        public float decelerationRate = 0.135f;
        public float scrollSensitivity = 1f;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public Vector2 velocity { get; set; }

        /// <summary>
        /// Stored as given, with no content moved; Unity derives it from the content's place in the
        /// viewport and its setter moves the content.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set
            {
                if (m_NormalizedPosition == value) return;
                m_NormalizedPosition = value;
                onValueChanged.Invoke(value);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }

        public void StopMovement() { velocity = Vector2.zero; }

        /// <summary>
        /// Empty handlers: dragging or wheel scrolling moves nothing here, unlike Unity.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
        public TextAnchor childAlignment { get; set; }

        /// <summary>
        /// Empty: children are never arranged, unlike Unity's layout groups.
        /// </summary>
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childForceExpandWidth = true;
        public bool childForceExpandHeight = true;
        public bool childControlWidth;
        public bool childControlHeight;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner
        {
            UpperLeft = 0,
            UpperRight = 1,
            LowerLeft = 2,
            LowerRight = 3
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public Corner startCorner;
        public Axis startAxis;
        public Constraint constraint;
        public int constraintCount = 2;
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout;
        public float minWidth = -1;
        public float minHeight = -1;
        public float preferredWidth = -1;
        public float preferredHeight = -1;
        public float flexibleWidth = -1;
        public float flexibleHeight = -1;
        public int layoutPriority = 1;
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained = 0,
            MinSize = 1,
            PreferredSize = 2
        }

        public FitMode horizontalFit;
        public FitMode verticalFit;

        /// <summary>
        /// Empty: nothing is resized, unlike Unity's fitter.
        /// </summary>
        public void SetLayoutHorizontal() { }
        public void SetLayoutVertical() { }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Both do nothing here; Unity rebuilds the layout at once or on its next rebuild pass.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }

        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    #endregion
}
