// Working replacement for the Anti-Cheat Toolkit: obscured values kept XOR-ed with a crypto key, and
// a cheating detector told when an ObscuredInt no longer matches its decoy copy.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		static int cryptoKey = 444444;
		int currentCryptoKey;
		int hiddenValue;
		int fakeValue;

		public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt { currentCryptoKey = cryptoKey, hiddenValue = value ^ cryptoKey, fakeValue = value };
		}

		public static implicit operator int(ObscuredInt value)
		{
			int decrypted = value.hiddenValue ^ value.currentCryptoKey;
			if (decrypted != value.fakeValue)
				Detectors.ObscuredCheatingDetector.Report();
			return decrypted;
		}
	}

	public struct ObscuredUInt
	{
		uint hiddenValue;
		/// <summary>
		/// Converts only from uint; the toolkit's ObscuredUInt also converts implicitly back to
		/// uint.
		/// </summary>
		public static implicit operator ObscuredUInt(uint value) { return new ObscuredUInt { hiddenValue = value ^ 0x5A5A5A5Au }; }
	}

	public struct ObscuredBool
	{
		byte hiddenValue;
		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool { hiddenValue = (byte)(value ? 0xA5 : 0x5A) }; }
	}

	public static class ObscuredPrefs
	{
		public static string CryptoKey;
	}
}

namespace CodeStage.AntiCheat.Detectors
{
	public static class ObscuredCheatingDetector
	{
		static Action onDetection;
		public static void StartDetection(Action callback) { onDetection = callback; }
		internal static void Report() { onDetection?.Invoke(); }
	}

	public static class InjectionDetector
	{
		static Action onDetection;
		/// <summary>
		/// Stores the callback but never calls it, unlike the toolkit's detector.
		/// </summary>
		public static void StartDetection(Action callback) { onDetection = callback; }
	}
}
