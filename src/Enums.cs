/// <summary>
/// 宝箱属于哪个模式
/// </summary>
public enum TreasureBoxType
{
    Spell,
    LiteracyPractice,
    SeePicture,
    InterstingAnswer
}

/// <summary>
/// 模块，配置表按这个顺序排：拼字、看图、识字、答题
/// </summary>
public enum CrossType
{
    Spell = 0,
    SeePicture = 1,
    Literacy = 2,
    InterstingAnswer = 3
}

/// <summary>
/// 关卡按钮状态
/// </summary>
public enum RightButtonState
{
    Unlock,
    Selected,
    Locked
}

/// <summary>
/// 识字分类，和Constants.LiteracyPracticeType的1、2、3对应
/// </summary>
public enum LiteracyPracticeType
{
    mingci = 1,
    chujia = 2,
    xipin = 3
}

/// <summary>
/// 答题选项
/// </summary>
public enum InterstingAnswerEnum
{
    A,
    B,
    C,
    D
}

/// <summary>
/// 引导手指移动方向
/// </summary>
public enum MoveType
{
    X,
    Y
}
