using System;
using System.Collections;

namespace Welrotec.Core.Utils
{
	/// <summary>
	/// A grid of rows, each an ArrayList. Reading a cell outside the grid, or a cell that does not
	/// hold the type asked for, gives defaultsvalue; writing outside the grid does nothing.
	/// </summary>
	public class Array
	{
		public object defaultsvalue;
		private ArrayList rows = new ArrayList();

		/// <summary>A grid of rowCount rows of colCount cells, each holding value.</summary>
		public Array(int rowCount, int colCount, object value)
		{
			defaultsvalue = value;
			for (int i = 0; i < rowCount; i++)
			{
				ArrayList row = new ArrayList();
				for (int j = 0; j < colCount; j++)
				{
					row.Add(value);
				}
				rows.Add(row);
			}
		}

		public void Add(ArrayList row)
		{
			rows.Add(row);
		}

		public int Count
		{
			get { return rows.Count; }
		}

		public ArrayList this[int row]
		{
			get { return rows[row] as ArrayList; }
		}

		/// <summary>The cell at row, col; with a type, only a value of that type (else defaultsvalue).</summary>
		public object this[int row, int col, Type type]
		{
			get
			{
				if (row < 0 || row >= rows.Count || col < 0 || col >= this[row].Count)
				{
					return defaultsvalue;
				}
				object value = this[row][col];
				if (type != null && !type.IsInstanceOfType(value))
				{
					return defaultsvalue;
				}
				return value;
			}
			set
			{
				if (row >= 0 && row < rows.Count && col >= 0 && col < this[row].Count)
				{
					this[row][col] = value;
				}
			}
		}
	}
}
