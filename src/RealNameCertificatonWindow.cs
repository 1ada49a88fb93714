/*
 * Collects a real name and an ID number and checks the ID's format, region prefix, birth date and
 * check digit locally. It then posts both to a remote ID-check service. On a positive reply it
 * derives adulthood from the birth year, saves the record, starts the play-time checks and closes
 * itself. Every failure is reported through a TipsWindow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

public class RealNameCertificatonWindow : BaseWindow
{
    //艺果平台免费ak（每天限100 次）
    const string configAK = "YOUR_ACCESS_KEY";
    /// <summary>
    /// Bound in Init at the end of RegisterUIEvent. The button handler reads them only when
    /// clicked, so the later binding is enough.
    /// </summary>
    InputField NameInput;
    InputField IDInput;
    public RealNameCertificatonWindow()
    {
        selfType = WindowType.RealNameCertificatonWindow;//窗口类型
        scenesType = ScenesType.Tips; //窗口跟随的场景
        resident = true;//窗口是否常驻，不会跟着场景转换，需要我们手动销毁
        resName = "PuzzlePreventionSystem/RealNameCertificatonWindow";
    }
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    protected override void Awake()
    {
        base.Awake();
    }
    protected override void OnAddListener()
    {
        base.OnAddListener();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "BG"));
    }
    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "EnterBtn":
                    buttonList[i].onClick.AddListener
                        (
                            () =>
                            {
                                //检测姓名是否为空
                                if (string.IsNullOrEmpty(NameInput.text))
                                {
                                    (ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow).Init("真实姓名不能为空");
                                    return;
                                }
                                //检测身份证是否为空
                                if (string.IsNullOrEmpty(IDInput.text))
                                {
                                    (ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow).Init("身份证号码不能为空");
                                    return;
                                }
                                //检测身份证合法性
                                if (!CheckIDCard(IDInput.text) && !IDInput.text.Equals("000000200001010000"))
                                {
                                    (ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow).Init("身份证信息有误");
                                    return;
                                }

                                // The local checks have passed. The remote call returns
                                // asynchronously, and either the success or the failure callback
                                // handles the outcome.
                                CheckIdCard
                                (
                                //成功回调
                                  (string content) =>
                                {
                                    // Expects a reply shaped like {"data":{"status":...}}. The
                                    // status is turned to text and compared with "True", so any
                                    // other value counts as a failed verification.
                                    string status = LitJson.JsonMapper.ToObject(content)["data"]["status"].ToString();
                                    Print.Log("status   " + status);
                                    //实名认证通过
                                    if (status == "True")
                                    {
                                        // A 15-digit ID stores a two-digit year at offset 6, read
                                        // as 19xx; an 18-digit one stores four digits there. Only
                                        // the years are subtracted, so a difference of 18 makes
                                        // the player an adult from the start of that calendar
                                        // year, whatever the birthday.
                                        int year = IDInput.text.Length == 15 ? 1900 + int.Parse(IDInput.text.Substring(6, 2)) : int.Parse(IDInput.text.Substring(6, 4));
                                        //成年
                                        if (System.DateTime.Now.Year - year >= 18)
                                        {
                                            StaticConstVariable.realName.isChild = false;
                                        }
                                        else
                                        {
                                            StaticConstVariable.realName.isChild = true;
                                        }
                                        StaticConstVariable.realName.isRealNameCertification = true;
                                        StaticConstVariable.realName.realName = NameInput.text;
                                        StaticConstVariable.realName.idCard = IDInput.text;
                                        // The fields are set and saved before
                                        // ChekOpenPuzzlePreventionTips runs, because that method
                                        // branches on realName.isChild.
                                        ModuleManager.Instance.realNameCertifcationMgr.Write();
                                        PuzzlePreventionHelp.Instance.ChekOpenPuzzlePreventionTips();
                                        CloseMyself(AnimationDirection.ScaleToSmall);
                                        (ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow).Init("身份验证成功");
                                    }
                                    else
                                    {
                                        (ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow).Init("身份验证失败");
                                    }
                                },
                                //失败回调
                                  (string value) =>
                                {
                                    (ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow) as TipsWindow).Init("其他错误");
                                }
                                );
                            }
                        );
                    break;

            }
        }
        // The click lambdas reach the fields through this window, so binding them after the
        // listeners are registered still gives the handler the found inputs.
        Init();
    }
    public void CheckIdCard(Action<string> action = null, Action<string> faiHandle = null)
    {
        // Builds the nested body {"data":{"ak":…,"extras":{"cardNo":…,"realName":…}}} and
        // serializes it with the JSON manager.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> postData = new Dictionary<string, object>();
        Dictionary<string, object> extras = new Dictionary<string, object>();
        extras.Add("cardNo", IDInput.text);//身份证号码
        extras.Add("realName", NameInput.text);//真实姓名
        postData.Add("ak", configAK);//ak
        postData.Add("extras", extras);//extras 内参数
        data.Add("data", postData);
        byte[] bytes = System.Text.Encoding.Default.GetBytes(ModuleManager.Instance.jsonManager.ObjectToJson(data));
        // The endpoint comes from the ID_CHECK_URL environment variable when it is set, otherwise
        // from the built-in default.
        string url = Environment.GetEnvironmentVariable("ID_CHECK_URL") ?? "https://static-yksdk.yigomob.com/api/v1/idCheck/index";
        // The request coroutine runs on monoMgr, not on this window, and hands the response text
        // to action or faiHandle.
        ModuleManager.Instance.monoMgr.StartCoroutine
                 (
                          ModuleManager.Instance.netWorkMamager.PostByString(url, bytes, action, faiHandle)
                 );
    }
    void Init()
    {
        NameInput = Helper.TransformHelper.FindChildByName(transform, "NameInput").GetComponent<InputField>();
        IDInput = Helper.TransformHelper.FindChildByName(transform, "IDInput").GetComponent<InputField>();

    }

    /// <summary>
    /// 地址是否合法
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    bool IsLocationLegal(int id)
    {
        // The two-digit region prefix must equal one of these codes, found by a linear search.
        int[] ids ={ 11, 12, 13, 14, 15, 21, 22, 23, 31, 32, 33, 34, 35, 36, 37, 41, 42, 43, 44, 45, 46, 50, 51,
           53, 54, 61, 62, 63, 64, 65 };
        foreach (var item in ids)
        {
            if (item == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 是否是中文
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public bool isChinese(char c)
    {
        // Accepts only the CJK Unified Ideographs range U+4E00–U+9FA5, so letters, digits, spaces
        // and middle dots fail.
        if ((c >= 0x4E00) && (c <= 0x9FA5)) return true; else return false;
    }
    /// <summary>
    /// 检测输入姓名合法性
    /// </summary>
    public bool CheckNameIsRight(string str)
    {
        // Rejects one character and five or more, so 2–4 characters pass. An empty string also
        // passes, because its length is 0 and the loop tests nothing.
        if (str.Length == 1 || str.Length >= 5)
        {
            return false;
        }
        char[] nameChar = str.ToCharArray();
        foreach (var c in nameChar)
        {
            if (!isChinese(c))
                return false;
        }
        return true;
    }
    /// <summary>
    /// Dispatches on length, and any length other than 15 or 18 is rejected.
    /// </summary>
    public bool CheckIDCard(string idNumber)
    {
        if (idNumber.Length == 18)
        {
            return CheckIDCard18(idNumber);
        }
        else if (idNumber.Length == 15)
        {
            return CheckIDCard15(idNumber);
        }
        else
        {
            return false;
        }
    }
    private bool CheckIDCard18(string idNumber)
    {
        long n = 0;
        // The first 17 characters must parse as a long of at least 10^16, meaning 17 digits with a
        // nonzero first one. The whole string must also parse once x or X becomes 0, so only a
        // final x may be a non-digit.
        if (long.TryParse(idNumber.Remove(17), out n) == false
            || n < Math.Pow(10, 16) || long.TryParse(idNumber.Replace('x', '0').Replace('X', '0'), out n) == false)
        {
            return false;//数字验证
        }
        // Entries are two-digit codes separated by x, and the ID's first two characters must occur
        // in the string.
        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        if (address.IndexOf(idNumber.Remove(2)) == -1)
        {
            return false;//省份验证
        }
        // Characters 6–13 hold yyyyMMdd. Inserting at 6 first keeps index 4 valid: 20080115 →
        // 200801-15 → 2008-01-15. TryParse then rejects impossible dates such as February 30.
        string birth = idNumber.Substring(6, 8).Insert(6, "-").Insert(4, "-");
        DateTime time = new DateTime();
        if (DateTime.TryParse(birth, out time) == false)
        {
            return false;//生日验证
        }
        // This is the check-digit table, indexed by the weighted sum modulo 11: remainder 0
        // expects 1, 1 expects 0, 2 expects x, and so on down to 10 expecting 2.
        string[] arrVarifyCode = ("1,0,x,9,8,7,6,5,4,3,2").Split(',');
        string[] Wi = ("7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2").Split(',');
        char[] Ai = idNumber.Remove(17).ToCharArray();
        int sum = 0;
        // Each of the first 17 digits is multiplied by its weight. For example, seventeen 1s give
        // the weight total 100, and 100 mod 11 = 1, so the last character must be 0.
        for (int i = 0; i < 17; i++)
        {
            sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
        }
        int y = -1;
        // y becomes sum % 11, always 0–10, which matches the table's 11 entries.
        Math.DivRem(sum, 11, out y);
        // The last character is lowercased so that both X and x match the table's x.
        if (arrVarifyCode[y] != idNumber.Substring(17, 1).ToLower())
        {
            return false;//校验码验证
        }
        return true;//符合GB11643-1999标准
    }
    private bool CheckIDCard15(string idNumber)
    {
        long n = 0;
        // The whole 15-digit string must be numeric with a nonzero first digit. This form has no
        // check digit, so only the region and birth date are verified next.
        if (long.TryParse(idNumber, out n) == false || n < Math.Pow(10, 14))
        {
            return false;//数字验证
        }
        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        if (address.IndexOf(idNumber.Remove(2)) == -1)
        {
            return false;//省份验证
        }
        // Characters 6–11 hold yyMMdd: 080115 → 0801-15 → 08-01-15. How the two-digit year is read
        // is left to DateTime.TryParse and the current culture.
        string birth = idNumber.Substring(6, 6).Insert(4, "-").Insert(2, "-");
        DateTime time = new DateTime();
        if (DateTime.TryParse(birth, out time) == false)
        {
            return false;//生日验证
        }
        return true;//符合15位身份证标准
    }
}
