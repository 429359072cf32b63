/// <summary>
/// NMRewardViewData 클래스.
/// </summary>
public class NMRewardViewData
{
		/// <summary>
		/// Set only by the constructor and read through get-only properties, so the data stays as
		/// received.
		/// </summary>
		private string rewardCode;
		private string gameName;
		private string rewardDescription;
		private string itemImageUrl;

		/// <summary>
		/// Stores all four arguments unchanged, with no null checks.
		/// </summary>
		public NMRewardViewData (string rewardCode, string gameName, string rewardDescription, string itemImageUrl)
		{
				this.rewardCode = rewardCode;
				this.gameName = gameName;
				this.rewardDescription = rewardDescription;
				this.itemImageUrl = itemImageUrl;
		}

		public override string ToString ()
		{
				// Prints all four fields in order; any null field shows as empty text instead of
				// throwing.
				return "[RewardViewData Data, rewardCode:" + rewardCode + ",gameName:" + gameName + ",rewardDescription:" + rewardDescription + 
						",itemImageUrl:" + itemImageUrl + "]";
		}

		#region getters
		public string RewardCode {
				get {
						return this.rewardCode;
				}
		}

		public string GameName {
				get {
						return this.gameName;
				}
		}

		public string RewardDescription {
				get {
						return this.rewardDescription;
				}
		}

		public string ItemImageUrl {
				get {
						return this.itemImageUrl;
				}
		}

		#endregion
}
