/*
 * Holds one piece of text to draw, with its x position and font, plus either a line-break flag or
 * a y position and an optional color string; processors build their lists out of these.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace cn.norvenex.ps.processor
{
	/// <summary>
	/// 描述一个打印项
	/// </summary>
	public class PrintItem
	{
		private String text;
        private float printX = 0;
        private float printY = 0;
        private bool isReturnLine = false;
		private Font printFont = null;
        private String color = null;

        /// <summary>
        /// The only constructor the I74 processors use: printY stays 0, and in their lists only the
        /// first item of each visual row carries true.
        /// </summary>
        public PrintItem(String text, float printX, bool isReturnLine, Font printFont)
		{
			this.text = text;
            this.printX = printX;
            this.isReturnLine = isReturnLine;
            this.printFont = printFont;
		}

        /// <summary>
        /// Leaves isReturnLine false and color null.
        /// </summary>
        public PrintItem(String text, float printX, float printY, Font printFont)
        {
            this.text = text;
            this.printX = printX;
            this.printY = printY;
            this.printFont = printFont;
        }

        /// <summary>
        /// Same as the previous constructor, but also records color as a string.
        /// </summary>
        public PrintItem(String text, float printX, float printY, Font printFont, String color)
        {
            this.text = text;
            this.printX = printX;
            this.printY = printY;
            this.printFont = printFont;
            this.color = color;
        }

        public float PrintX
        {
            get
            {
                return printX;
            }
        }

        public String Text
        {
            get
            {
                return text;
            }
        }

        public float PrintY
        {
            get
            {
                return printY;
            }
        }

        public bool Is_ReturnLine
        {
            get
            {
                return isReturnLine;
            }
        }

		/// <summary>
		/// Font and color can be replaced after construction; text and positions cannot.
		/// </summary>
		public Font PrintFont
		{
			get
			{
				return printFont;
			}
			set
			{
				printFont = value;
			}
		}

        public String Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }
	}
}
