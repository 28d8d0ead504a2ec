/// <summary>
/// 목소리 모델. Values are the voice numbers PhotoSetting writes (toggle index + 1) and the server
/// keeps, so no member is 0.
/// </summary>
public enum SelectModel
{
    Woman = 1,          // 여자 (NormalGirl)
    Lovely = 2,         // 넌귀여 (CuteGirl)
    Man = 3,            // 남자 (NormalMan)
    Deep = 4            // 쩍 (DeepMan)
}
