namespace FNF.Utility
{
	/// <summary>
	/// 音声の種類
	/// </summary>
	public enum VoiceType
	{
		/// <summary>標準音源</summary>
		Default,
		/// <summary>女性1</summary>
		Female1,
		/// <summary>女性2</summary>
		Female2,
		/// <summary>男性1</summary>
		Male1,
		/// <summary>男性2</summary>
		Male2,
		/// <summary>出来の悪い男</summary>
		Imd1,
		/// <summary>合成音声1</summary>
		Robot1,
		/// <summary>機械音声1</summary>
		Machine1,
		/// <summary>機械音声2</summary>
		Machine2
	}
}
