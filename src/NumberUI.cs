/*
 * Float counterpart of NumberLongUI: shows a number on a UILabel with front and back text, a
 * format and a pivot. It either redraws on each value set or tweens from the shown number with
 * Mathf.Lerp, calling Finished at the end. isStartZero makes each tween start from 0 instead.
 * holdvalue jumps without a tween, and CheckOption applies inspector edits of align, format and
 * testNumber.
 */
using System;
using UnityEngine;


[RequireComponent(typeof(UILabel))]
public class NumberUI : MonoBehaviour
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
	
	private float startnum = 0;
	private float time;
	private float step = 0;
	
	private float curnum = 0;
	private float _value;
	
	private Align curAlign;
	private Format curFormat;
	
	public float testNumber = 0;
	public Align align;
	public Format format;
	/// <summary>
	/// When set, every tween counts up from 0 rather than from the number on screen.
	/// </summary>
	public bool isStartZero;
	public string frontText = string.Empty;
	public string backText = string.Empty;
	public NumberChange animate;
	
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
	public float value
	{
		get
		{
			return _value;
		}
		set
		{
			_value = value;
			
			// Synced first so CheckOption inside ChangeView sees no change and does not set value
			// again.
			testNumber = value;
			
			ChangeView();
		}
	}
	
	/// <summary>
	/// 글자 보류
	/// </summary>
	public float holdvalue
	{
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
		step = 0;
		// 이전값 저장
		if (isStartZero)
		{
			startnum = 0f;
		}
		else
		{
			startnum = curnum;
		}
	}
	
	// 보여지는 과정
	void Update()
	{
		if (animate.isChange && step < 1f)
		{
			time += Time.deltaTime;
			
			step = time / animate.time;

            // 보정
            if (step >= 1f)
			{
				step = 1f;
				
				if (Finished != null)
				{
					Finished();
				}
			}
			
			// step is clamped to 1, so 100 to 300 at step 0.25 gives 150 and the last frame gives
			// 300.
			float result = Mathf.Lerp(startnum, value, step);
			
			ChangeNumber(result);
		}
	}
	
	// 숫자 변경
	private void ChangeNumber(float num)
	{
		curnum = num;
		UpdateView();
	}
	
	// 보여지는 화면 갱신
	private void UpdateView()
	{
		if (label == null)
		{
			return;
		}
		
		label.text = frontText;
		
		switch (curFormat)
		{
		case Format.None:
			// The cast truncates toward zero: 12.9 shows 12 and -3.7 shows -3.
			label.text += ((int)curnum).ToString();
			break;
			
		case Format.Comma:
			// Rounds to a whole number, unlike None: 12.9 shows 13 here.
			label.text += string.Format("{0:#,##0}", curnum);
			break;
			
		case Format.Fixed:
			label.text += string.Format("{0:F2}", curnum);
			break;
			
		case Format.Pecentage:
			// The % format multiplies by 100: 0.25 shows 25%.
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
