/*
 * Shows a long on an NGUI UILabel with optional front and back text, a number format and a pivot.
 * Setting value either redraws at once or, when animate.isChange is on, starts a tween. Update
 * advances that tween each frame from the previously shown number to the new one and calls
 * Finished when it ends. holdvalue jumps straight to a number with no tween. CheckOption picks up
 * inspector edits to align, format and testNumber; it runs in Awake and on every value set.
 */
using System;
using UnityEngine;


    [RequireComponent(typeof(UILabel))]
    public class NumberLongUI : MonoBehaviour
    {
        public enum Format
        {
            None,
            Comma,
            Fixed,
            Pecentage
        }

        public enum Align
        {
            LEFT,
            CENTER,
            RIGHT
        }

        public Action Finished;

        private UILabel label;

        private long startnum = 0;
        private float time;
        private float step = 0;

        /// <summary>
        /// Number on screen; while a tween runs it lags behind _value.
        /// </summary>
        private long curnum = 0;
        private long _value;

        private Align curAlign;
        private Format curFormat;

        /// <summary>
        /// Inspector mirror of value; CheckOption copies an edited testNumber into value, so
        /// changing it in the inspector also updates the label.
        /// </summary>
        public long testNumber = 0;
        public Align align;
        public Format format;
        public string frontText = string.Empty;
        public string backText = string.Empty;
        public NumberLongChange animate;

        void Awake()
        {
            label = GetComponent<UILabel>();

            CheckOption();
        }

        /// <summary>
        /// 라벨을 노출
        /// </summary>
        public UILabel _label
        {
            get
            {
                return label;
            }
        }

        /// <summary>
        /// 기본적인 값으로 변환
        /// </summary>
        public void Initialize()
        {
            holdvalue = 0;
        }

        /// <summary>
        /// 보여줄 값
        /// </summary>
        public long value
        {
            get
            {
                return _value;
            }
            set
            {
                // testNumber is synced before ChangeView so the CheckOption inside it finds no
                // difference and does not set value again.
                _value = value;
                
                testNumber = value;

                ChangeView();
            }
        }

        /// <summary>
        /// 글자 보류
        /// </summary>
        public long holdvalue
        {
            // Moving start, shown and target together leaves a tween nothing to cover, so a
            // running tween keeps showing the new number.
            set
            {
                _value = value;
                testNumber = value;
                curnum = value;
                startnum = value;
                UpdateView();
            }
        }

        // UI 변경
        private void ChangeView()
        {
            CheckOption();

            if (animate.isChange)
            {
                // A zero duration would make step time/0; it is replaced by one second, stored in
                // animate itself.
                if (animate.time == 0)
                {
                    animate.time = 1;
                }

                SetTween();
            }
            else
            {
                curnum = value;
                UpdateView();
            }
        }

        // 보여질 값이 변경시 초기화
        private void SetTween()
        {
            // 초기화
            time = 0;
            // The tween starts from the number on screen, so retargeting mid-tween continues from
            // there, e.g. a 100→300 tween retargeted at 200 toward 500 runs 200→500.
            step = 0;
            // 이전값 저장
            startnum = curnum;
        }

        // 보여지는 과정
        void Update()
        {
            // Once step reaches 1, Update does nothing until SetTween resets it; with isChange off
            // nothing runs here.
            if (animate.isChange && step < 1f)
            {
                time += Time.deltaTime;

                step = time / animate.time;

                // 보정
                if (step >= 1f)
                {
                    // Clamped to 1 so the final frame shows exactly value and Finished fires once
                    // per tween.
                    step = 1f;

                    if(Finished!=null)
                    {
                        Finished();
                    }
                }

                // At step 0.5, going from 100 to 300 shows 200.
                long interval = value - startnum;
                
                // The product is truncated toward zero: 100 to 301 at step 0.5 gives 100 +
                // (long)100.5 = 200.
                long result = startnum + (long)(interval * (double)step);

                ChangeNumber(result);
            }
        }

        // 숫자 변경
        private void ChangeNumber(long num)
        {
            curnum = num;
            UpdateView();
        }

        // 보여지는 화면 갱신
        private void UpdateView()
        {
            // label is null until Awake, so earlier calls draw nothing.
            if (label == null)
            {
                return;
            }

            label.text = frontText;

            switch (curFormat)
            {
                case Format.None:
                    label.text += curnum.ToString() ;
                    break;
                
                case Format.Comma:
                    // Uses the current culture's group separator, e.g. 1234567 as 1,234,567 under
                    // English.
                    label.text += string.Format("{0:#,##0}", curnum);
                    break;
                
                case Format.Fixed:
                    // A long has no fraction, so F2 only appends zeros: 5 shows 5.00.
                    label.text += string.Format("{0:F2}", curnum);
                    break;

                case Format.Pecentage:
                    // The % format multiplies by 100, so 5 shows 500%.
                    label.text += string.Format("{0:0%}", curnum);
                    break;
            }

            label.text += backText;

            switch (curAlign)
            {
                case Align.LEFT:
                    label.pivot = UIWidget.Pivot.Left;
                    break;
                case Align.CENTER:
                    label.pivot = UIWidget.Pivot.Center;
                    break;
                case Align.RIGHT:
                    label.pivot = UIWidget.Pivot.Right;
                    break;
            }
        }

        //설정값 체크
        private void CheckOption()
        {
            // Each change redraws; the value check last can then start ChangeView with an
            // inspector-edited number.
            if (curAlign!=align)
            {
                curAlign = align;
                UpdateView();
            }
            
            if (curFormat!=format)
            {
                curFormat = format;
                UpdateView();
            }
            
            if(testNumber!=value)
            {
                value = testNumber;
            }
        }
    }
