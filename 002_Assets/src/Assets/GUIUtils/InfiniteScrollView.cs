using System;
using UnityEngine;

namespace Assets.GUIUtils
{
    [RequireComponent(typeof(UIScrollView))]
    public abstract class InfiniteScrollView : MonoBehaviour
    {
        [Header("Infinite Scroll View")]

        public bool RepeatContent;

        /// <summary>
        /// количество виджетов, которые реально существуют и мувлятся в скроллвью
        /// </summary>
        public int RealCountOfWidgets = 3;

        /// <summary>
        /// кол-во виджетов, которые могут быть видны при одном взгляде на скроллвью (размер окна / размер виджета)
        /// </summary>
        public int OneTimeWidgetsCountVisible = 3;

        /// <summary>
        /// размер виджета
        /// </summary>
        public Vector2 SizeOfWidget = Vector2.zero;

        /// <summary>
        /// массив виджетов
        /// </summary>
        protected GameObject[] _widgets;

        /// <summary>
        /// текущий кет смещений. По сути класс симулирует "карусельку" из ограниченного числа виджетов. 
        /// Смещение - это индекс виджета в _widgets, который сейчас занимает первое места
        /// </summary>
        private int _widgetsOffset;

        /// <summary>
        /// префаб одного виджета. По нему рисуется каждый виджет. Поэтому важно, чтобы в виджете не было коллайдера, если 
        /// ScrollView поделючен имест с другими. Иначе будут проблемы
        /// </summary>
        protected GameObject _widgetPrefab;

        /// <summary>
        /// имя префаба в ресурсах. Можно не прихранить _widgetPrefab, а загрузить по имени. 
        /// </summary>
        protected string _prefabName;

        private UIScrollView _mScroll;
        private UIPanel _panel;

        /// <summary>
        /// изначальная позиция панели
        /// </summary>
        private Vector3 _mPanelLocalPosition;
        private Vector2 _mPanelStartOffset = Vector2.zero;

        /// <summary>
        /// последний индекс контента. Используется в апдейте при рассчете текущего смещения, чтобы определить, нужно ли 
        /// делать заполнение очередного дива
        /// </summary>
        protected int _lastContentIndex;

        /// <summary>
        /// размер одного виджета, в зависимости от скроллинга горизонтального или вертикального
        /// </summary>
        protected float _widgetSizeUsingOrientation
        {
            get { return (int)_mScroll.movement == 0 ? SizeOfWidget.x : SizeOfWidget.y; }
        }
        /// <summary>
        /// размер виджета в зависимости от ориентации скрола
        /// </summary>
        protected Vector2 _widgetSizeAsVectorUsingOrientation
        {
            get
            {
                return (int)_mScroll.movement == 0 ? new Vector2(SizeOfWidget.x, 0) : new Vector2(0, SizeOfWidget.y);
            }
        }

        /// <summary>
        /// смещение, с привязкой к стартовому смещению. То есть если создавали ScrollView в частично смещенном состоянии,
        /// то на эту позицию мы позже ссылаемся при определении на какой позиции мы сейчас
        /// </summary>
        protected Vector2 _scroll { get { return -(_panel.clipOffset - _mPanelStartOffset); } }

        /// <summary>
        /// помогалка для определения того, вертикальный или горизонтальный у нас скроллинг. Если вертиаклный, то смотрим
        /// _scroll.y, если горизонтальный, то _scroll.x
        /// </summary>
        protected float _orientedScroll { get { return (int)_mScroll.movement == 0 ? _scroll.x : _scroll.y; } }

        public int CurrentContentIndex
        {
            get
            {
                float indexFloat = _orientedScroll / _widgetSizeUsingOrientation;
                return Mathf.FloorToInt(indexFloat);
            }
        }

        private void Awake()
        {
            _mScroll = GetComponent<UIScrollView>();
            _panel = GetComponent<UIPanel>();
            _mPanelLocalPosition = _panel.transform.localPosition;
        }

        /// <summary>
        /// в апдейте проверяем, что нам не нужно двигать виджеты. Если нужно, передвигаем
        /// </summary>
        private void LateUpdate()
        {
            if (_widgets != null && _widgets.Length > 0)
            {
                UpdateMovedPhysicalStructure();
            }
        }

        /// <summary>
        /// Метод находит префаб виджета и добавляет определенное кол-во виджетов
        /// </summary>
        [ContextMenu("Init")]
        public virtual void Init()
        {
            ResetScroll();

            if (_widgets != null && _widgets.Length > 0)
            {
                for (int i = 0; i < _widgets.Length; ++i)
                {
                    NGUITools.Destroy(_widgets[i]);
                }
            }

            if (!string.IsNullOrEmpty(_prefabName) && _widgetPrefab == null)
            {
                _widgetPrefab = Resources.Load<GameObject>(_prefabName);
            }

            if (_widgetPrefab != null)
            {
                _widgets = new GameObject[RealCountOfWidgets];
                bool ableToFill = true;
                int realCountUsing = -1;
                for (int i = 0; i < RealCountOfWidgets && ableToFill; ++i)
                {
                    _widgets[i] = NGUITools.AddChild(gameObject, _widgetPrefab);
                    _widgets[i].transform.localPosition = -_widgetSizeAsVectorUsingOrientation * i;

                    ableToFill = FillWidget(i);
                    if (ableToFill)
                    {
                        realCountUsing = i;
                    }
                    else
                    {
                        NGUITools.Destroy(_widgets[i]);
                    }
                }

                if (realCountUsing < RealCountOfWidgets - 1)
                {
                    for (int j = 0; j <= realCountUsing; ++j)
                    {
                        _widgets[j].transform.localPosition = -_widgetSizeAsVectorUsingOrientation * j;
                    }

                    RealCountOfWidgets = realCountUsing + 1;
                    Array.Resize(ref _widgets, RealCountOfWidgets);
                }
            }
            else
            {
                throw new Exception("Prefab not found!");
            }
        }

        /// <summary>
        /// непосредственно заполняет очередной div. Переопределяется у классов-наследников feed'а (смотря, какие данные нам нужны)
        /// </summary>
        /// <param name="indexOfWidgetToFill">индекс дива, который нужно заполнить</param>
        /// <returns></returns>
        protected abstract bool FillWidget(int indexOfWidgetToFill);

        /// <summary>
        /// сбрасывает скрол на начальную позицию. На случай, если нам нужно перезапулить ScrollView после того, как мы 
        /// сначала отобразили, а потом побывали в нём
        /// </summary>
        [ContextMenu("Reset scroll")]
        public void ResetScroll()
        {
            _mScroll.ResetPosition();
            
            _panel.transform.localPosition = _mPanelLocalPosition;
            _panel.clipOffset = Vector3.zero;
            _mPanelStartOffset = _panel.clipOffset;

            _widgetsOffset = 0;
            _lastContentIndex = 0;
        }
        /// <summary>
        /// обновляет заполнение виджетов
        /// </summary>
        public void RefillWidgets()
        {
            for (int i = 0; i < _widgets.Length; ++i)
            {
                FillWidget(i+_lastContentIndex);
            }
        }

        /// <summary>
        /// обновление перемещения виджетов в зависимости от текущего смещения. 
        /// тут происходит основное создание "карусельки" из виджетов. 
        /// Принцип: если смещение (идекс контента на которое мы смотрим) уменьшилось на N, то переносим N виджетов
        /// из списка показываемых в начало. Если увеличилось - переносим с начала в конец
        /// </summary>
        private void UpdateMovedPhysicalStructure()
        {
            int offset = CurrentContentIndex - _lastContentIndex;

            if(offset < 0)
            {
                if(MayScrollDown())
                {
                    //смещаем все что выше точки нахождения
                    for (int j = 0; j > offset; j--)
                    {
                        GameObject widgetToMove = _widgets[_widgetsOffset];
                        GameObject topWidget = _widgets[GetModuleOfOffset(_widgetsOffset - 1)];

                        if (DownBorderNotAlreadyReached())
                        {
                            _widgetsOffset = GetModuleOfOffset(_widgetsOffset -= 1);
                            topWidget.transform.localPosition = widgetToMove.transform.localPosition + _widgetSizeAsVectorUsingOrientation.ToVector3();
                            FillWidget(_lastContentIndex + j - 1);
                        }
                    }

                    this._lastContentIndex = CurrentContentIndex;
                }
            }
            else if(offset > 0 && MayScrollUp())
            {
                //перемещаем все что ниже точки нахождения
                for (int j = 0; j < offset; j++)
                {
                    GameObject widgetToMove = _widgets[_widgetsOffset];
                    GameObject botWidget = _widgets[GetModuleOfOffset(_widgetsOffset - 1)];
                    
                    if(UpBorderNotAlreadyReached())
                    {
                        _widgetsOffset = GetModuleOfOffset(_widgetsOffset += 1);
                        widgetToMove.transform.localPosition = botWidget.transform.localPosition - _widgetSizeAsVectorUsingOrientation.ToVector3();
                        FillWidget(_lastContentIndex + j + RealCountOfWidgets);
                    }
                }

                this._lastContentIndex = CurrentContentIndex;
            }
        }

        /// <summary>
        /// Метод находит остаток от деления смещения на кол-во существующих виджетов. Таким образом получается каждый раз 
        /// покдручивать одно и то же кол-во виджетов (к примеру 3), а не создавать новые и уничтожть старые
        /// </summary>
        /// <param name="rawOffset">смещение</param>
        /// <returns>остаток от деления</returns>
        protected int GetModuleOfOffset(int rawOffset)
        {
            int reminder = rawOffset;
            if(reminder >= RealCountOfWidgets)
            {
                reminder = 0;
            }
            else if(reminder < 0)
            {
                reminder = RealCountOfWidgets - 1;
            }

            return reminder;
        }

        //===========================================================
        //ПУБЛИЧНЫЕ МЕТОДЫ
        //===========================================================

        /// <summary>
        /// выдает div по его порядковому номеру в списке созданных диваов (по порядку создания)
        /// </summary>
        /// <param name="index">номер дива</param>
        /// <returns></returns>
        public GameObject GetWidget(int index)
        {
            if (_widgets == null || index < 0 || index >= _widgets.Length)
            {
                return null;
            }

            return _widgets[index];
        }

        /// <summary>
        /// определяет, может ли скрол двигаться вперед. По умолчанию всегда может, наследники могут переопределить
        /// этот метод, чтобы остановиться на границе.
        /// </summary>
        /// <returns></returns>
        protected virtual bool MayScrollUp()
        {
            return true;
        }

        protected virtual bool MayScrollDown()
        {
            return ( CurrentContentIndex >= 0 ) && !RepeatContent || RepeatContent;
        }

        protected virtual bool DownBorderNotAlreadyReached()
        {
            return true;
        }

        protected virtual bool UpBorderNotAlreadyReached()
        {
            return (_lastContentIndex >= 0) && !RepeatContent || RepeatContent;
        }
    }
}
