/*
 * Runs the client side of a timed cross-server quiz window. Static handlers receive each question
 * and its answer support counts from the server, store them in static fields, and raise flags. The
 * window's FixedUpdate turns those flags into UI updates, so a message that arrives while the
 * window is closed is drawn when it next runs. Each tick while active, the remaining time for the
 * question decides the phase: answers may change freely, then may change once more, then are
 * locked. Picking an answer sends its 1-based number to the server. Timing and colours come from
 * activity config row 1, and support percentages are shown with the least-chosen answers in red.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using table;

public class UIKFQA : UIWindow
{
    /// <summary>
    /// Timer text colour used when the config's selectColor is 0.
    /// </summary>
    private const string DefaultTimeColor = "96FF00FF";
    private bool _bInit = false;
    private UILabel _labTime;
    private UILabel _labQCount;
    private UILabel _labQDesc;
    private UILabel _labGold;
    private UIKFQA_Answer[] _answer;
    private BoxCollider[] _answerCollider;
    private UIButtonScale[] _answerScale;
    private Transform _checkMark;

    /// <summary>
    /// Seconds left on the current question, clamped at 0 and recalculated every active tick.
    /// </summary>
    private uint _lastTime;

    private static int _totalquestcount;        // 总题数
    /// <summary>
    /// Holds answer time plus statistics time from the config, so it is the remaining-seconds mark
    /// where the one-more-change phase begins.
    /// </summary>
    private static float _ackTime;          // 作答结束时间
    private static float _statTime;         // 统计结束时间
    private static int _ackColor;               // 作答时间计时文本颜色
    private static int _statColor;              // 统计时间计时文本颜色
    private static int _tipInterval;            // 无法改变答案时Tip弹出间隔
    private float _tipIntervalTimer;            // 无法改变答案Tip时间计时器

    private static uint _durationTime;          // 整场活动持续时间
    private static uint _oneAnswerTime;         // 单题答题持续时间




    private static KfqyActivityState _activeState = KfqyActivityState.Inactive;     // 活动状态
    /// <summary>
    /// While true, every tick clears the window and does nothing else. Only QuestionTimeCheck sets
    /// it back to false.
    /// </summary>
    public static bool NeedClear = false;
    private static string _currentTimeColor = DefaultTimeColor;                     // 当前计时文本颜色
    private static int _selectColor = 0;                  // 玩家选择颜色
    private static KfqyAnswerState _canChangeAnswer = KfqyAnswerState.Unlimited;    // 是否能选择答案

    /// <summary>
    /// -1 means no answer is selected for the current question.
    /// </summary>
    private static int _selectedIndex = -1;                 // 玩家当前选择的答案
    private static int _questionIndex = 0;                  // 问题序号
    private static uint _questionEndTime = 0;                   // 题目结束时间
    private static bool _refreshQuestionDetail = false;         // 刷新新题目

    /// <summary>
    /// Holds string table ids, not text; they are resolved through DataManager when drawn.
    /// </summary>
    private static readonly int[] Question = new int[5];     // 第一个是问题描述，后四个是四个答案
    private static bool _firstGetQuestion = true;

    private static bool _refreshSupportRate = false;        // 刷新支持率
    private static readonly SupportRate[] Support = new SupportRate[4];
    /// <summary>
    /// Support data is drawn only while this equals the current question number, so rates from an
    /// earlier question are never shown on a new one.
    /// </summary>
    private static int _supportQuestionIndex = 0;           // 支持率对应题目序号

    public static bool RefreshGoldCount = false;
    public static bool AnswerSelectSuccess = false;


    // 当前窗口初始化
    private void Init()
    {
        // The guard makes the component lookups run once, even though Show calls Init on every
        // open.
        if (_bInit) return;
        _bInit = true;

        _labTime = transform.Find("Frame/labTime").GetComponent<UILabel>();
        _labQCount = transform.Find("Frame/labQCount").GetComponent<UILabel>();
        _labQDesc = transform.Find("Frame/labQDesc").GetComponent<UILabel>();
        _labGold = transform.Find("Frame/labGold").GetComponent<UILabel>();

        var trfAnswer = transform.Find("AnswerBtnList");
        // One answer button per child of AnswerBtnList, looked up as A_0, A_1 and so on, so the
        // child count and the names must match.
        _answer = new UIKFQA_Answer[trfAnswer.childCount];
        _answerCollider = new BoxCollider[_answer.Length];
        _answerScale = new UIButtonScale[_answer.Length];
        for (int i = 0; i < _answer.Length; i++)
        {
            _answer[i] = trfAnswer.Find("A_" + i).GetComponent<UIKFQA_Answer>();
            _answer[i].gameObject.SetActive(false);
            _answerCollider[i] = _answer[i].GetComponent<BoxCollider>();
            _answerScale[i] = _answer[i].GetComponent<UIButtonScale>();
        }

        _checkMark = transform.Find("Frame/CheckMark");
        _checkMark.gameObject.SetActive(false);
    }

    public override void Show()
    {
        Init();

        RefreshGoldCount = true;

        // Without config row 1 the window is never shown, because base.Show is skipped.
        if (!KFQY_QA_Setting())
        {
            return;
        }
        // Starting the tip timer at the full interval makes the first locked-answer tip appear on
        // the first tick of that phase.
        _tipIntervalTimer = _tipInterval;

        // Reopening during a question redraws it, and if an answer was already chosen, the check
        // mark is put back on it.
        if (_activeState == KfqyActivityState.Active && _questionIndex != 0)
        {
            _refreshQuestionDetail = true;
            if (_selectedIndex != -1)
            {
                AnswerSelectSuccess = true;
            }
        }
        else
        {
            _labQDesc.text = UnitySingleton<DataManager>.Instance.GetString(540087);
        }

        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 控件Touch事件
    /// </summary>
    /// <param name="btnName">控件名称前缀</param>
    public void _OnClick(string btnName)
    {
        // Any name with the answer prefix is an answer pick; AnswerSelect reads the index from the
        // last character.
        if (btnName.StartsWith("A_"))
        {
            AnswerSelect(btnName);
            return;
        }

        switch (btnName)
        {
            case "Btn_Close":
                Hide();
                break;
            case "ObjHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(540084, 100242, NGUIText.Alignment.Left);
                break;
            default:
                break;
        }
    }

    private void FixedUpdate()
    {
        // Once the activity has ended, all other refresh work stops until a new question clears
        // the flag.
        if (NeedClear)
        {
            OnActiveEnd();
            return;
        }

        if (_refreshSupportRate)
        {
            _refreshSupportRate = false;
            AnswerSupportRateRefresh();
        }

        if (_refreshQuestionDetail)
        {
            // A new question hides the previous check mark before the answers are redrawn.
            _checkMark.gameObject.SetActive(false);
            ShowQuestion();
            _refreshQuestionDetail = false;
        }

        if (_activeState == KfqyActivityState.Active)
        {
            QuestionState();
        }

        if (AnswerSelectSuccess)
        {
            AnswerSelectSuccess = false;
            // The check mark moves to the selected button. A selection outside the button range
            // leaves it hidden.
            if (_selectedIndex >= 0 && _selectedIndex < _answer.Length)
            {
                if (_answer[_selectedIndex] != null)
                {
                    _checkMark.position = _answer[_selectedIndex].transform.position;
                    _checkMark.gameObject.SetActive(true);
                }
            }
        }

        if (RefreshGoldCount)
        {
            RefreshGoldCount = false;
            // Shows 0 gold until the player's self info has arrived.
            ulong goldCount = UnitySingleton<NetManager>.Instance.kfqy_SelfInfo == null ?
                              0 : UnitySingleton<NetManager>.Instance.kfqy_SelfInfo.selfgold;
            _labGold.text = string.Format(DataManager.Instance.GetString(540083), 
                                          Helper.GetNumShowString(goldCount));
        }
    }

    /// <summary>
    /// Copies config row 1 into the static timing and colour fields and reports whether the row
    /// exists. When it does not, the fields keep their earlier values.
    /// </summary>
    private static bool KFQY_QA_Setting()
    {
        bool result = false;
        KFQY_Active_Config _actConfig = DataManager.Instance.KFQY_GetActiveConfigByID(1);

        if (_actConfig != null)
        {
            _totalquestcount = _actConfig.totalQuestionCount;
            _ackTime = _actConfig.ackTime + _actConfig.statTime;
            _statTime = _actConfig.statTime;
            _selectColor = _actConfig.selectColor;
            _ackColor = _actConfig.ackColor;
            _statColor = _actConfig.statColor;
            _tipInterval = _actConfig.tipInterval;
            _durationTime = _actConfig.durationTime;
            _oneAnswerTime = _actConfig.oneAnswerTime;

            result = true;
        }

        return result;
    }

    /// <summary>
    /// 活动进行中截止时间状态
    /// </summary>
    private void QuestionState()
    {
        // Example: answer time 10 and statistics time 5 give _ackTime 15. With 20 s left answers
        // change freely. At 12 s the state becomes OnlyOnceTime. At 5 s or less it becomes
        // CantChange. Each phase can also switch the timer colour when its config colour is
        // non-zero.
        _lastTime = _questionEndTime <= Global.ServerTimeForSecond ?
                    0 : (_questionEndTime - Global.ServerTimeForSecond);
        _labTime.text = string.Format(DataManager.Instance.GetString(540092),
            Helper.SetColor(Helper.TimeToString((int)_lastTime), _currentTimeColor));

        if (_lastTime <= _ackTime && _lastTime > _statTime)
        {
            // AnswerSelect allows one more pick in this state and then locks the answer. Only
            // Unlimited moves to it, so the lock holds on later ticks.
            if (_canChangeAnswer == KfqyAnswerState.Unlimited) _canChangeAnswer = KfqyAnswerState.OnlyOnceTime;
            if (_ackColor != 0)
            {
                _currentTimeColor = MyColor.GetColor((EMyColor)_ackColor);
            }
        }
        else if (_lastTime <= _statTime)
        {
            _canChangeAnswer = KfqyAnswerState.CantChange;
            if (_statColor != 0)
            {
                _currentTimeColor = MyColor.GetColor((EMyColor)_statColor);
            }
        }

        if (_lastTime > _statTime && _lastTime <= _ackTime)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the tip repeats every
            // _tipInterval seconds while the one-more-change phase lasts.
            _tipIntervalTimer += Time.deltaTime;
            if (_tipIntervalTimer >= _tipInterval)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                    DataManager.Instance.GetString(540099));
                _tipIntervalTimer = 0;
            }
        }

        if (_lastTime == 0)
        {
            // At zero the activity is marked ended and the selection and pending refreshes are
            // dropped, so nothing more is drawn for this question.
            _activeState = KfqyActivityState.End;
            _selectedIndex = -1;
            _refreshSupportRate = false;
            _refreshQuestionDetail = false;
            AnswerSelectSuccess = false;
            return;
        }
    }

    /// <summary>
    /// 活动结束时处理
    /// </summary>
    private void OnActiveEnd()
    {
        // Blanks the timer and counter, shows the idle description, and hides every answer button
        // and the check mark.
        _refreshSupportRate = false;
        _refreshQuestionDetail = false;
        _labTime.text = string.Empty;
        _labQCount.text = string.Empty;
        _labQDesc.text = UnitySingleton<DataManager>.Instance.GetString(540087);
        for (int i = 0; i < _answer.Length; i++)
        {
            _answer[i].gameObject.SetActive(false);
        }
        _checkMark.gameObject.SetActive(false);
    }

    #region 外部调用
    /// <summary>
    /// Resets the activity to inactive with unlimited answering and makes the next question count
    /// as the first. Question ids, the selection and the support data are left as they are.
    /// </summary>
    public static void DataClear()
    {
        _refreshSupportRate = false;
        _refreshQuestionDetail = false;
        _firstGetQuestion = true;
        _activeState = KfqyActivityState.Inactive;

        _canChangeAnswer = KfqyAnswerState.Unlimited;
    }
    #endregion

    #region 消息处理
    private void ShowQuestion()
    {
        // Adding i to character code 65 gives the option letters A, B, C and D.
        int charNum = 65;
        _labQCount.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(540085),
            _questionIndex, _totalquestcount);

        if (_activeState == KfqyActivityState.Active)
        {
            _labQDesc.text = DataManager.Instance.GetString(Question[0]);
            // Bounded by both arrays, so at most four answers are filled even if more buttons
            // exist.
            for (int i = 0; i < _answer.Length && (i + 1) < Question.Length; i++)
            {
                if (_answer[i] != null)
                {
                    _answer[i].SetData(string.Format("[ffdc96]{0}.[-] {1}",
                    Convert.ToChar(charNum + i), DataManager.Instance.GetString(Question[i + 1])));
                }
                if (i < _answerCollider.Length && _answerCollider[i] != null)
                {
                    _answerCollider[i].enabled = true;
                }
            }
            AnswerSupportRateRefresh();
        }
        else
        {
            _labQDesc.text = UnitySingleton<DataManager>.Instance.GetString(540087);
        }

        // Answer buttons are visible only while the activity is active.
        for (int i = 0; i < _answer.Length; i++)
        {
            if (_answer[i] != null)
            {
                _answer[i].gameObject.SetActive(_activeState == KfqyActivityState.Active);
            }
        }
    }

    /// <summary>
    /// 答案选择
    /// </summary>
    private static void AnswerSelect(string btnName)
    {
        // OnlyOnceTime first switches to CantChange and then falls through to the normal send, so
        // exactly one more pick is accepted in that phase.
        switch (_canChangeAnswer)
        {
            case KfqyAnswerState.CantChange:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                    DataManager.Instance.GetString(540103));
                break;
            case KfqyAnswerState.OnlyOnceTime:
                _canChangeAnswer = KfqyAnswerState.CantChange;
                goto case KfqyAnswerState.Unlimited;
            case KfqyAnswerState.Unlimited:
                // Only the last character is parsed, so A_2 gives index 2. If parsing fails,
                // TryParse sets the index to 0 and nothing is sent.
                string str = btnName[btnName.Length - 1].ToString();
                if (int.TryParse(str, out _selectedIndex))
                {
                    C2S_SendAnswer();
                }
                break;
        }
    }

    private void AnswerSupportRateRefresh()
    {
        // Support rates that belong to another question are ignored.
        if (_supportQuestionIndex != _questionIndex)
        {
            return;
        }

        SetSupportColor();
        for (int i = 0; i < _answer.Length; i++)
        {
            if (_answer[i] != null && Support[i] != null)
            {
                _answer[i].ShowSupportRate(Support[i].AnswerSupportRate, Support[i].Color);
            }
        }
    }

    private void SetSupportColor()
    {
        var arrP = new SupportRate[Support.Length];
        for (int i = 0; i < Support.Length; i++)
        {
            // Colouring is skipped until all four rates have arrived.
            if (Support[i] == null)
            {
                return;
            }
        }
        // The copy holds the same SupportRate objects, so sorting it leaves Support's order
        // unchanged while colour changes still reach Support.
        Support.CopyTo(arrP, 0);
        for (int index = 0; index < arrP.Length; index++)
        {
            // Selection sort, ascending by rate: each pass swaps the smallest remaining rate into
            // position index.
            for (int j = index; j < arrP.Length - 1; j++)
            {
                if (arrP[index].AnswerSupportRate > arrP[j + 1].AnswerSupportRate)
                {
                    var temp = arrP[index];
                    arrP[index] = arrP[j + 1];
                    arrP[j + 1] = temp;
                }
            }
        }
        // The lowest rate and every rate tied with it turn red. Rates 25, 25, 50, 0 sort to 0, 25,
        // 25, 50, so only the 0 answer is red.
        arrP[0].Color = EMyColor.Red;
        for (int index = 1; index < arrP.Length; index++)
        {
            if (arrP[index].AnswerSupportRate != arrP[index - 1].AnswerSupportRate)
            {
                break;
            }
            else
            {
                arrP[index].Color = EMyColor.Red;
            }
        }
    }

    private static void C2S_SendAnswer()
    {
        // The server receives the answer number starting from 1, so index 0 is sent as 1.
        MSGC2S_MSERVERANSWER_SELECT msg = new MSGC2S_MSERVERANSWER_SELECT()
        {
            select = _selectedIndex + 1
        };

        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    public static void S2C_QuestionGet(MSGS2C_MSERVERANSWER_QUESTION msg)
    {
        // Stores the question number, end time and string ids, then resets the per-question state,
        // which FixedUpdate then draws.
        _questionIndex = (int)msg.seq;
        _questionEndTime = msg.endtime;
        Question[0] = msg.questionid;
        Question[1] = msg.answer1;
        Question[2] = msg.answer2;
        Question[3] = msg.answer3;
        Question[4] = msg.answer4;

        // Reloading the config here means timing is correct even if the window was never opened.
        KFQY_QA_Setting();
        QuestionUiInit();

        if (_questionIndex % 1 != 0 && !_firstGetQuestion)
        {
            return;
        }
        _firstGetQuestion = false;

        QuestionTimeCheck();
    }

    private static void QuestionUiInit()
    {
        _activeState = KfqyActivityState.Active;
        // Each new question unlocks answering, clears the selection and resets the timer colour,
        // using the default when selectColor is 0.
        _canChangeAnswer = KfqyAnswerState.Unlimited;
        _refreshSupportRate = false;
        _refreshQuestionDetail = true;
        _selectedIndex = -1;
        _currentTimeColor = _selectColor == 0 ? DefaultTimeColor : MyColor.GetColor((EMyColor)_selectColor);
    }

    private static void QuestionTimeCheck()
    {
        NeedClear = false;
        var lastTime = _questionEndTime <= Global.ServerTimeForSecond ?
                           0 : (_questionEndTime - Global.ServerTimeForSecond);
        // Remaining activity time is the total duration minus the full slots of earlier questions
        // minus the time already used on this one. For example, duration 600, 30 s per question,
        // question 3 and 20 s left give 600 − 60 − 10 = 530.
        uint remainTime = _durationTime - _oneAnswerTime * (uint)(_questionIndex - 1) - (_oneAnswerTime - lastTime);

        UITopRight_Btn.KFQY_QuestionTimer(remainTime);
    }

    public static void S2C_AnswerSupportRate(MSGS2C_MSERVERANSWER_SUPPORT msg)
    {
        // An all-zero reply is ignored, so there is no division by zero. Otherwise each answer
        // becomes a rounded percentage of the total: counts 1, 1, 2, 0 give 25, 25, 50, 0.
        float supportSum = msg.support1 + msg.support2 + msg.support3 + msg.support4;
        if (supportSum != 0)
        {
            _supportQuestionIndex = (int)msg.seq;
            Support[0] = new SupportRate(0, msg.support1 == 0 ? 0 : Mathf.RoundToInt(msg.support1 / supportSum * 100f));
            Support[1] = new SupportRate(1, msg.support2 == 0 ? 0 : Mathf.RoundToInt(msg.support2 / supportSum * 100f));
            Support[2] = new SupportRate(2, msg.support3 == 0 ? 0 : Mathf.RoundToInt(msg.support3 / supportSum * 100f));
            Support[3] = new SupportRate(3, msg.support4 == 0 ? 0 : Mathf.RoundToInt(msg.support4 / supportSum * 100f));
            _refreshSupportRate = true;
        }
    }
    #endregion
}


/// <summary>
/// One answer's support percentage and display colour. The colour stays yellow unless
/// SetSupportColor marks the answer as least chosen.
/// </summary>
internal class SupportRate
{
    public int AnswerIndex;
    public readonly int AnswerSupportRate;
    public EMyColor Color = EMyColor.YELLOW;

    public SupportRate(int index, int rate)
    {
        this.AnswerIndex = index;
        this.AnswerSupportRate = rate;
    }
}



















///////////////////////////////////////////////////////////
//                                                       //
//                   UIKFQA_Answer.cs                  //                                                  //
///////////////////////////////////////////////////////////
public class UIKFQA_Answer : MonoBehaviour
{
    UILabel answerLab;
    UILabel supportRateLab;

    private void InitComponent()
    {
        answerLab = transform.Find("answerLab").GetComponent<UILabel>();
        supportRateLab = transform.Find("supportRate").GetComponent<UILabel>();
    }

    public void SetData(string answer)
    {
        // Components are looked up again on every call. The rate label is hidden so a new question
        // does not show the last question's rate.
        InitComponent();
        answerLab.text = answer;
        supportRateLab.gameObject.SetActive(false);
    }

    public void ShowSupportRate(int rate, EMyColor color)
    {
        // Lazy lookup covers rates that arrive before SetData has ever run on this button.
        if (supportRateLab == null)
        {
            InitComponent();
        }
        supportRateLab.gameObject.SetActive(true);
        supportRateLab.text = MyColor.GetColor(
                              string.Format(DataManager.Instance.GetString(540091), rate), color);
    }
}
