/// <summary>
/// Every sound the scripts play; SoundManager loads one clip of each name from Resources/Sound.
/// </summary>
public enum SoundName
{
    boom1, boom2, boom3, boom4, boom5, boom6, boom7, boom8, boom9, boom10,
    出现, 划过, 到账, 发射, 合出一个亿, 点击, 结束,
    语音0, 语音1, 语音2, 语音3, 语音4, 语音5, 语音6, 语音7, 语音8, 语音9,
    语音十, 语音百, 语音千, 语音万, 语音亿, 语音元, 语音头,
    闪电, 骰子, 黑洞
}
