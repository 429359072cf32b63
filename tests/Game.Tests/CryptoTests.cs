using System;
using System.Security.Cryptography;
using System.Text;
using TORRALOR;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// AES128 with the cipher keys of a signed-in platform session, and the TorraLor protected values
    /// (held by the native galsato stand-in).
    /// </summary>
    public class CryptoTests
    {
        public CryptoTests()
        {
            GameWorld.Start();
            Settings.USE_CIPHER_PACKET = true;
            Settings.USE_SECURE_APP = true;
        }

        /// <summary>
        /// Signs in the way LoginScript does (SDKManager.createSession, SignIn); the platform's answer
        /// fills SDKManager.PID, GAME_TOKEN and CIPHER.
        /// </summary>
        internal static NMCipher SignIn()
        {
            // The SDK answers through its controller object; after a reset of the engine it is made again here.
            Assert.NotNull(BribeZa.Instance.Controller);
            SDKManager.getInstance.createSession();
            bool bSignedIn = false;
            SDKManager.getInstance.SetSuccessDelegate(_ => bSignedIn = true);
            SDKManager.getInstance.SignIn();
            Assert.True(EngineLoop.RunUntil(() => bSignedIn, 30));
            return SDKManager.CIPHER;
        }

        [Fact]
        public void Aes128_EncryptsWithTheSessionCipherAndDecryptsBack()
        {
            NMCipher cipher = SignIn();
            Assert.NotNull(cipher);
            Assert.Equal(NMCipherType.AES_128_CBC, cipher.CipherType);

            string text = "{\"SEND_PARAM_1\":\"player\",\"name\":\"기사\"}";
            string sealedText = AES128.AES.Encrypt(text);

            Assert.NotEqual(text, sealedText);
            Assert.Equal(text, AES128.AES.Decrypt(sealedText));
            // AES-128-CBC with PKCS7 under the session's key and initial vector: what the game server reads.
            using (Aes aes = Aes.Create())
            {
                aes.Key = Convert.FromHexString(cipher.SecretKey);
                aes.IV = Convert.FromHexString(cipher.AESInitialVector);
                byte[] data = Convert.FromBase64String(sealedText);
                Assert.Equal(text, Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length)));
            }
        }

        [Fact]
        public void Aes128_WithoutSessionCipherOrBase64_TextPassesThrough()
        {
            SignIn();
            // Not Base64 (a plain reply): Decrypt hands it back as it is.
            Assert.Equal("{\"error\":0}", AES128.AES.Decrypt("{\"error\":0}"));
            Assert.Equal(string.Empty, AES128.AES.Encrypt(string.Empty));

            // Before sign-in there are no session keys: nothing is ciphered either way.
            NMCipher cipher = SDKManager.CIPHER;
            SDKManager.CIPHER = null;
            try
            {
                Assert.Equal("{\"a\":1}", AES128.AES.Encrypt("{\"a\":1}"));
                Assert.Equal("QUJD", AES128.AES.Decrypt("QUJD"));
            }
            finally
            {
                SDKManager.CIPHER = cipher;
            }
        }

        [Fact]
        public void TorraLor_ValuesSetAddedAndReadBack()
        {
            // The game's stat block keeps each stat as a protected float.
            BaseStats stats = new BaseStats();
            stats.setStatValue(ITEMTYPE.eOPTION.ATTACK_POWER, 120.5f);
            stats.addStatValue(ITEMTYPE.eOPTION.ATTACK_POWER, 9.25f);
            Assert.Equal(129.75f, stats.getStatValue(ITEMTYPE.eOPTION.ATTACK_POWER));

            TorraLorInt level = new TorraLorInt();
            Assert.True(level.set(40));
            Assert.True(level.add(2));
            Assert.Equal(42, level.get());
            Assert.True(level.sub(12));
            Assert.Equal(30, level.get());

            TorraLorLong gold = new TorraLorLong();
            gold.set(5000000000L);
            gold.add(7);
            Assert.Equal(5000000007L, gold.get());

            TorraLorDouble rate = new TorraLorDouble();
            rate.set(0.125);
            rate.add(0.25);
            Assert.Equal(0.375, rate.get());
        }

        [Fact]
        public void TorraLor_EachValueAndCloneHoldsItsOwnSlot()
        {
            BaseStats stats = new BaseStats();
            stats.setStatValue(ITEMTYPE.eOPTION.MAX_HP, 500f);
            stats.setStatValue(ITEMTYPE.eOPTION.HP, 80f);
            BaseStats copy = (BaseStats)stats.Clone();
            copy.addStatValue(ITEMTYPE.eOPTION.MAX_HP, 100f);

            Assert.Equal(500f, stats.getStatValue(ITEMTYPE.eOPTION.MAX_HP));
            Assert.Equal(80f, stats.getStatValue(ITEMTYPE.eOPTION.HP));
            Assert.Equal(600f, copy.getStatValue(ITEMTYPE.eOPTION.MAX_HP));

            TorraLorInt a = new TorraLorInt();
            a.set(7);
            TorraLorInt b = (TorraLorInt)((NMSS)a).Clone();
            b.add(1);
            Assert.Equal(7, a.get());
            Assert.Equal(8, b.get());

            // A chapter finds its stages by the protected ids.
            ChapterInfo chapter = new ChapterInfo();
            chapter.m_nUID = 1;
            chapter.setStageUID(101);
            chapter.setStageUID(102);
            Assert.Equal(2, chapter.GetStageListCount());
            Assert.Equal(102, chapter.getStageUIDfromStageUID(102));
            Assert.Equal(0, chapter.getStageUIDfromStageUID(999));
        }
    }
}
