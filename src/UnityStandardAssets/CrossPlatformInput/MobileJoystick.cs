/*
 * Turns pointer input on a UI knob into CrossPlatformInputManager virtual axes. OnEnable registers
 * the chosen axes and OnDisable removes them. OnPointerDown records the touch point, OnDrag moves
 * the knob within MovementRange and writes normalized x and y, and Update keeps replaying the last
 * drag while the pointer is held. After release, Update eases the knob back toward its start
 * without touching the axes, then onReset snaps it home and zeroes the used axes. A tap timer
 * flags two presses within tapLimit seconds.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class MobileJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        /// <summary>
        /// Radius limit for the knob's local position, and also the divisor that turns offsets into
        /// axis values.
        /// </summary>
        public int MovementRange = 100;
        public string horizontalAxisName = "Horizontal";
        public string verticalAxisName = "Vertical";
        public bool lerp = true;
        public float lerpMultiplier = 7.5f;
        public AxisOption axesToUse;
        public float tapLimit = 0.3f;

        public enum AxisOption
        {
            Both,
            OnlyHorizontal,
            OnlyVertical
        }

        /// <summary>
        /// Blend from 0 to 1 that OnDrag raises on each call; reset to 0 on press and release so
        /// each easing starts fresh.
        /// </summary>
        private float lerpFactor;

        private bool onTouch;
        private bool onJoystickDrag;

        private PointerEventData storedData;

        /// <summary>
        /// Last axis values written by UpdateVirtualAxes.
        /// </summary>
        public float x;
        public float y;

        public bool allowDoubleTap;
        private bool doubleTap;
        private float tapTimer;

        private Vector3 m_StartPos;
        private Vector3 m_TouchPos;
        private bool m_UseX;
        private bool m_UseY;
        private CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis;
        private CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;

        /// <summary>
        /// OnEnable runs before Start, so the axes exist before the start position is recorded.
        /// </summary>
        private void OnEnable()
        {
            CreateVirtualAxes();
        }

        // Use this for initialization
        private void Start()
        {
    
            SetStartPosition();
        
        }

        public void SetStartPosition()
        {
            m_StartPos = transform.localPosition;
            m_TouchPos = m_StartPos;
            Debug.Log("==="+ m_TouchPos);
        }

        // Update is called once per frame
        private void Update()
        {


            // Released but not yet home: OnDrag aims at m_StartPos without updating the axes, so
            // they keep their last values until onReset.
            if (onJoystickDrag && !onTouch)
            {
                var data = new PointerEventData(EventSystem.current);
                m_TouchPos = m_StartPos;
                data.position = m_StartPos;
                OnDrag(data, false);
                // Coming within one unit of rest counts as arrived.
                if (Vector3.Distance(transform.localPosition, m_StartPos) <= 1f)
                {
                    onReset();
                }
            }
            else if (onJoystickDrag && onTouch)
            {
                // While held but not moving, replaying the stored event lets the lerp keep
                // converging without new drag events.
                OnDrag(storedData);
            }

            if (allowDoubleTap)
            {
                if (tapTimer > 0)
                {
                    tapTimer = Mathf.Max(0f, tapTimer-Time.deltaTime);
                }

                // doubleTap stays true only until the next Update, about one frame.
                if (doubleTap)
                {
                    doubleTap = false;
                }


            }
        }

        private void UpdateVirtualAxes(Vector3 value)
        {
            // Each axis is (value - touch) / range; with MovementRange 100, m_TouchPos (200,300)
            // and value (250,260) give x = 0.5 and y = -0.4.
            var delta = m_TouchPos - value;
            delta.y = -delta.y;
            delta /= MovementRange;
            if (m_UseX)
            {
                x = -delta.x;
                m_HorizontalVirtualAxis.Update(x);
            }

            if (m_UseY)
            {
                y = delta.y;
                m_VerticalVirtualAxis.Update(y);
            }
        }

        private void CreateVirtualAxes()
        {
            // set axes to use
            m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
            m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);

            // create new axes based on axes to use
            if (m_UseX)
            {
                Debug.Log("==CreateVirtualAxes==");
                // Unregistering first lets a re-enable replace the axis registered last time.
                CrossPlatformInputManager.UnRegisterVirtualAxis(horizontalAxisName);
                m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
            }
            if (m_UseY)
            {
                CrossPlatformInputManager.UnRegisterVirtualAxis(verticalAxisName);
                m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
            }
        }

        public void OnDrag(PointerEventData data)
        {
            OnDrag(data, true);
        }

        public void OnDrag(PointerEventData data, bool updateAxis)
        {
            var newPos = Vector3.zero;
            var localPosition = transform.localPosition;
            // At 60 fps with the default 7.5, the factor grows by about 0.125 per call and reaches
            // 1 after eight calls.
            lerpFactor = Math.Min(1, lerpFactor + Time.deltaTime*lerpMultiplier);
            storedData = data;


            Debug.Log(m_TouchPos);
            if (m_UseX)
            {
                // Offset from the touch point, truncated to whole units by the cast.
                int delta = (int) (data.position.x - m_TouchPos.x);
                if (lerp)
                {
                    // Eases from the knob's current offset toward the target offset.
                    newPos.x = Mathf.Lerp(localPosition.x - m_TouchPos.x, delta, lerpFactor);
                }
                else
                {
                    newPos.x = delta;
                }
            }

            if (m_UseY)
            {
                int delta = (int) (data.position.y - m_TouchPos.y);
                if (lerp)
                {
                    newPos.y = Mathf.Lerp(localPosition.y - m_TouchPos.y, delta, lerpFactor);
                }
                else
                {
                    newPos.y = delta;
                }
            }
            // Offsets longer than MovementRange are scaled down keeping their direction, so
            // (80,80) with range 100 becomes about (70.7,70.7); the result is used directly as the
            // local position.
            transform.localPosition = Vector3.ClampMagnitude(newPos, MovementRange);

            if (updateAxis)
            {
                // Axis values come from the knob's world position measured against m_TouchPos.
                UpdateVirtualAxes(transform.position);
            }
        }


        public void OnPointerDown(PointerEventData data)
        {
            // The press point becomes the reference for every later offset until the next press.
            m_TouchPos = data.position;
            onTouch = true;
            onJoystickDrag = true;
            lerpFactor = 0f;
            OnDrag(data);

            // A press while the previous press's timer still runs counts as a double tap; the
            // timer restarts either way.
            if(tapTimer > 0){
                        doubleTap = true;
            }

            tapTimer = tapLimit;
        }

        public void OnPointerUp(PointerEventData data)
        {
            // Release leaves onJoystickDrag set so that Update can ease the knob home.
            onTouch = false;
            lerpFactor = 0f;
        }

        void onReset(){
            onJoystickDrag = false;

            // Snaps the last fraction of the way; because Update already set m_TouchPos to
            // m_StartPos, the axes read zero.
            transform.localPosition =  m_StartPos;
            UpdateVirtualAxes(m_StartPos);
            Debug.Log("onReset"+m_StartPos);
           
        }

        void OnDisable()
        {
            if (m_UseX)
            {
                // Removes the axes registered in OnEnable; the next OnEnable registers fresh ones.
                m_HorizontalVirtualAxis.Remove();
            }
            if (m_UseY)
            {
                m_VerticalVirtualAxis.Remove();
            }
        }
    }
}
