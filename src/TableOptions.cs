namespace KoreanTable
{
	using System;
	using System.IO;
	using System.Resources;
	using System.Xml.Serialization;

	/// <summary>
	/// Game settings, saved and loaded as XML through XmlSerializer, which writes every public
	/// field.
	/// </summary>
	public class TableOptions
	{
		// ВНЕШНИЙ ВИД

		public int percentSize;         // размер в процентах (Fit this.Width)
		/// <summary>
		/// Grid size in cells. Each cell holds two triangular faces, and stone positions run in
		/// quarter-cell steps.
		/// </summary>
		public int width, height;       // размер таблицы (сетки) в элементах
		public int faceColors;          // количество цветов поверхностей
		public bool checkFaces;         // контролировать соседние поверхности?
		public bool checkSquares;       // контролировать неразделённое на поверхности поле

		public int stoneCount;          // количество фишек
		public int stoneColors;         // количество цветов фишек

		// ПРОЦЕДУРА ИГРЫ

		public bool setFaces;           // можно ли изменять поверхности?
		public bool setSquares;         // можно ли ограничивать поле 2x2 областями?
		public bool setEdges;           // можно ли устанавливать края поверхностей и фишек?
		public bool setAngles;          // можно ли указывать направление наклона таблицы?
		public HeapMode heapMode;		// как будем расставлять фишки?
		public bool changing;           // можно ли менять свой выбор в процессе шаблонирования?
		public bool isTime;             // ограниченное ли время наблюдения таблицы?
		/// <summary>
		/// Used directly as the timer interval, so it must be at least 1 when isTime is set.
		/// </summary>
		public int timeCount;           // время наблюдения таблицы (мс)

		public bool clickBefore;        // перевернуть таблицу сразу (uncheck) или после клика?
		public bool clickAfter;         // показать результат сразу (uncheck) или после клика?
		public bool showResultBack;		// показать ли после клика предыдущий результат?

		public int tosses;              // количество бросков

		// ====================

		public void SaveToXml(string file)
		{
			XmlSerializer xs = new XmlSerializer(typeof(TableOptions));
			// FileMode.Create overwrites an existing file.
			Stream stm = new FileStream(file, FileMode.Create);
			xs.Serialize(stm, this);
			stm.Close();
		}

		public static TableOptions LoadFromXml(string file)
		{
			XmlSerializer xs = new XmlSerializer(typeof(TableOptions));
			// FileMode.Open throws if the file does not exist.
			using (Stream stm = new FileStream(file, FileMode.Open))
				return (TableOptions)xs.Deserialize(stm);
		}

		/// <summary>
		/// Adds 13 or 7 for a bool and the value itself for an int, then multiplies by a Random
		/// seeded from the running total. Overflow wraps in the default unchecked context.
		/// </summary>
		private void Acc(ref int c, object v)
		{
			Random r = new Random(c);
			if (v is bool) c += ((bool)v ? 13 : 7);
			if (v is int)  c += (int)v;
			c *= r.Next();
		}

		public override int GetHashCode()
		{
			// Each step reseeds from the previous total, so the result depends on the order of the
			// fields below.
			int c = 0;

			Acc(ref c, percentSize);
			Acc(ref c, width);
			Acc(ref c, height);
			Acc(ref c, faceColors);
			Acc(ref c, checkFaces);
			Acc(ref c, checkSquares);
			Acc(ref c, stoneCount);
			Acc(ref c, stoneColors);
			Acc(ref c, setFaces);
			Acc(ref c, setSquares);
			Acc(ref c, setEdges);
			Acc(ref c, setAngles);
			Acc(ref c, (int)heapMode);
			Acc(ref c, changing);
			Acc(ref c, isTime);
			Acc(ref c, timeCount);
			Acc(ref c, clickBefore);
			Acc(ref c, clickAfter);
			Acc(ref c, showResultBack);
			Acc(ref c, tosses);

			return c;
		}
	}
}
