/*
 * Keeps the ten best scores in descending order and stores them as XML; Check tells whether a
 * score beats the last entry, and Add inserts it.
 */
namespace KoreanTable
{
	using System;
	using System.IO;
	using System.Resources;
	using System.Xml.Serialization;

	public class HighscoreList
	{
		public Highscore[] list = new Highscore[10];

		// ====================

		public bool Check(int score)
		{
			return list[9].score < score;
		}

		public void Add(string name, int score)
		{
			for (int i = 0; i < 10; i++)
			{
				// Ties go after the existing equal score: with 50, 40, 30 in front, a new 40 lands
				// at index 2.
				if (score <= list[i].score) continue;

				// Shifts entries i..8 down one slot, so entry 9 drops out.
				if (i < 9) Array.Copy(list, i, list, i + 1, 9 - i);

				list[i].name = name;
				list[i].score = score;
				list[i].date = System.DateTime.Now;
				break;
			}
		}

		public void SaveToXml(string file)
		{
			XmlSerializer xs = new XmlSerializer(typeof(HighscoreList));
			Stream stm = new FileStream(file, FileMode.Create);
			xs.Serialize(stm, this);
			stm.Close();
		}

		public static HighscoreList LoadFromXml(string file)
		{
			XmlSerializer xs = new XmlSerializer(typeof(HighscoreList));
			using (Stream stm = new FileStream(file, FileMode.Open))
				return (HighscoreList)xs.Deserialize(stm);
		}
	}
}
