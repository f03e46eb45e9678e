/*
 * Converts millimetres to hundredths of an inch, rounded: 10 mm gives 1000 / 25.4, which rounds to
 * 39.
 */
using System;

namespace ShiShiBianPai
{
    class Utils
    {
        /// <summary>
        /// 毫米转换为百分之一英寸（打印坐标单位）
        /// </summary>
        public static int MM2Inch(int mm)
        {
            return (int)Math.Round(mm * 100 / 25.4);
        }
    }
}
