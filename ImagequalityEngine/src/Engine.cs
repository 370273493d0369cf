/*
 * Computes how much two RGB colour gamuts overlap and estimates a colour temperature from xy
 * chromaticity, and also holds gamut data types, a gamut name table and a file watcher wrapper.
 * ICCGamutCoverge turns each ColorGamutPARM into a triangle, measures both areas, clips one
 * triangle against the other to get the shared area, and divides that by each triangle's area.
 * GetColorTemperatureNew converts xy to CIE 1960 u,v, finds where the signed distance to a run of
 * table lines changes sign, and interpolates a temperature between those two rows.
 * NovaFileSystemWather forwards watcher events only for one exact file name, and only after Start
 * is called.
 */
#pragma warning disable 1591

namespace ImagequalityEngine
{
    using Nova.Resource.Language;
    using Newtonsoft.Json;
    using Nova.LCT.GigabitSystem.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    #region 声明结构体

    /// <summary>
    /// 颜色色域
    /// </summary>
    public struct ColorGamutPARM
    {
        public float Red_x;
        public float Red_y;
        public float Green_x;
        public float Green_y;
        public float Blue_x;
        public float Blue_y;

        /// <summary>
        /// Arguments come in pairs, red x,y then green x,y then blue x,y.
        /// </summary>
        public ColorGamutPARM(float rx, float ry, float gx, float gy, float bx, float by)
        {
            Red_x = rx;
            Red_y = ry;
            Green_x = gx;
            Green_y = gy;
            Blue_x = bx;
            Blue_y = by;
        }
    }
    #endregion

    #region 颜色色域
    public class AlgorithmLibrary
    {
        /// <summary>
        /// Shoelace formula on the first three points, made positive so the vertex order does not
        /// matter; for (0,0), (1,0), (0,1) the sum is 1 and S is 0.5.
        /// </summary>
        private void TriangularArea(System.Drawing.PointF[] Colorgamut, ref double S)
        {
            //定义坐标顶点x,y坐标
            double x1 = Colorgamut[0].X;
            double y1 = Colorgamut[0].Y;
            double x2 = Colorgamut[1].X;
            double y2 = Colorgamut[1].Y;
            double x3 = Colorgamut[2].X;
            double y3 = Colorgamut[2].Y;
            S = System.Math.Abs(((x1 * y2) + (x2 * y3) + (x3 * y1) - (x1 * y3) - (x2 * y1) - (x3 * y2)) / 2);
        }

        /// <summary>
        /// Copies points one field at a time; b must hold at least num elements.
        /// </summary>
        private void copy(System.Drawing.PointF[] a, int num, System.Drawing.PointF[] b)
        //按照定义的结构体赋值，可以这样理解
        {
            for (int i = 0; i < num; i++)
            {
                b[i].X = a[i].X;
                b[i].Y = a[i].Y;
            }
        }

        /// <summary>
        /// Signed area of a closed polygon, using S = ½·Σ y_i·(x_{i-1} − x_{i+1}). It needs p[n] to
        /// repeat p[0], because the last loop step reads p[i+1]. The result is positive only for
        /// counterclockwise vertices, and it is 0 for fewer than 3 points.
        /// </summary>
        private double PolygonArea(System.Drawing.PointF[] p, int n)
        //求出凸多边形的面积，非凸的多边形没有研究
        {
            double S;
            if (n < 3)
            {
                S = 0;
                return S;
            }

            // For vertex 0 the previous vertex is p[n-1], which wraps around the start.
            S = p[0].Y * (p[n - 1].X - p[1].X);
            for (int i = 1; i < n; i++)
            {
                S += p[i].Y * (p[i - 1].X - p[i + 1].X);
            }//这两个公式似乎不一样，第二个是自己推的一个公式，推导方法为S=∑yi(xi-1-xi+1)，（i=0:n），注意这里的x0=x[n],xn-1=x0来处理
            S = (S / 2);
            return S;
        }

        /// <summary>
        /// Values within 1e-8 of zero count as 0, so a point almost on an edge is treated as lying
        /// on it.
        /// </summary>
        private int sign(double x)
        //决定正负
        {
            double eps = 1e-8;
            if (x > eps) return 1;
            else if (x < -eps) return -1;
            else return 0;
        }

        /// <summary>
        /// Returns (a − c) × (b − c). With a = edge end and c = edge start, it is positive when b
        /// lies to the left of the edge.
        /// </summary>
        private double cross(System.Drawing.PointF a, System.Drawing.PointF b, System.Drawing.PointF c)
        //求叉积，不改变向量的正负
        {
            double s = (a.X - c.X) * (b.Y - c.Y) - (b.X - c.X) * (a.Y - c.Y);
            return s;
        }

        /// <summary>
        /// Intersection of the line through a,b with the line through c,d. CPIA calls it only when
        /// c and d lie strictly on opposite sides of ab, so the denominator is not zero there.
        /// </summary>
        private System.Drawing.PointF LineCross(System.Drawing.PointF a, System.Drawing.PointF b, System.Drawing.PointF c, System.Drawing.PointF d)
        //求两条线段的交点
        {
            double s;
            System.Drawing.PointF e;
            e = new System.Drawing.PointF();
            e.X = a.X;
            e.Y = a.Y;
            // s is the fraction along a→b where the lines meet; s = 0 gives a and s = 1 gives b.
            s = ((a.X - c.X) * (c.Y - d.Y) - (a.Y - c.Y) * (c.X - d.X)) / ((a.X - b.X) * (c.Y - d.Y) - (a.Y - b.Y) * (c.X - d.X));
            e.X += (float)((b.X - a.X) * s);
            e.Y += (float)((b.Y - a.Y) * s);
            return e;
        }

        /// <summary>
        /// Clips polygon b by each edge of polygon a in turn. It keeps the points on the inner side
        /// of each edge and adds the crossing points, then takes the area of what is left. Both
        /// polygons must be counterclockwise, because "inside" means left of each edge. Index 3 of
        /// a and b is overwritten, so both arrays need at least four slots.
        /// </summary>
        private void CPIA(System.Drawing.PointF[] a, System.Drawing.PointF[] b, int na, int nb, ref double S)
        //找到交集的函数
        //可以不传回交集点，而且其中判决AB凸多边形的简便方法节省了不少时间，很简便的方法实现。
        //传出的面积精度为1e-8,1e-9,再小就不行了，边数大了之后失控
        //a,b为两个凸多边形，na,nb为边数，S为交集面积
        //多边形的顶点坐标按照逆时针方向给出
        {
            // Clipping a triangle by three half-planes gives at most six vertices, plus one slot
            // for the closing repeat of the first point.
            System.Drawing.PointF[] c = new System.Drawing.PointF[7];
            System.Drawing.PointF[] p = new System.Drawing.PointF[7];
            // The closing copies let the loops read a[i+1] and p[j+1] on the last edge without a
            // wrap-around index.
            a[3].X = a[0].X;
            a[3].Y = a[0].Y; //多边形闭合    
            b[3].X = b[0].X;
            b[3].Y = b[0].Y;  //多边形闭合
            int num = 4;
            this.copy(b, num, p);//先拷贝b点到p中，顶点数目4
            int cnum, pnum = 0;
            int tnum = 0;
            double s1 = 0;
            for (int i = 0; i < na; i++)
            {
                s1 = this.cross(a[i + 1], p[0], a[i]);
                cnum = this.sign(s1);
                tnum = 0;
                for (int j = 0; j < nb; j++)
                {
                    // cnum is the side of the current vertex p[j]. Points on the edge (0) are
                    // kept, and so are points inside (1).
                    if (cnum >= 0)//判断第一个点是否在多边形内部
                    {
                        c[tnum].X = p[j].X;
                        c[tnum].Y = p[j].Y;
                        tnum++; //保留值，存储满足的坐标点数值，也为点数
                    }

                    s1 = this.cross(a[i + 1], p[j + 1], a[i]);
                    pnum = this.sign(s1);
                    // A crossing point is added only when the endpoints are strictly on opposite
                    // sides. An endpoint lying on the edge was already kept, so it is not added
                    // twice.
                    if ((cnum == 1 && pnum == -1) || (cnum == -1 && pnum == 1))
                    {
                        System.Drawing.PointF d;
                        d = this.LineCross(a[i], a[i + 1], p[j], p[j + 1]);
                        c[tnum].X = d.X;
                        c[tnum].Y = d.Y;// 重合部分，一个是自身的顶点，另一个是求出来的重合点
                        tnum++; //保留值
                    }

                    // The side of p[j+1] becomes the side of the next start point, so each vertex
                    // is tested once per edge.
                    cnum = pnum;
                }

                num = tnum;
                this.copy(c, num, p);//最终获得复制给B//最终实际为一个凸多边形
                nb = tnum;

                // Closes the clipped polygon, because the next clipping pass and PolygonArea both
                // read one point past the last vertex.
                p[nb].X = p[0].X;
                p[nb].Y = p[0].Y;  //多边形闭合

            }

            // Fewer than three remaining points means no overlap, or overlap only at a point or
            // line, so the shared area is 0.
            if (nb < 3) S = 0;
            else S = this.PolygonArea(p, nb);
        }

        /// <summary>
        /// Gives the shared area as a fraction of each gamut's own area. Red, green and blue must
        /// go counterclockwise in the xy plane, as CPIA requires.
        /// </summary>
        public void ICCGamutCoverge(ref double OrgColorCoverge, ref double TargetColorCoverge,
          ColorGamutPARM OrgColorgamut, ColorGamutPARM TargetColorgamut)
        {
            double p1 = 0;
            double p2 = 0;
            double p3 = 0;

            // Both gamuts are triangles, so three edges are clipped.
            int b = 3;
            int d = 3;

            // The fourth slot is left free for the closing point that CPIA writes.
            System.Drawing.PointF[] OriginalColorArea = new System.Drawing.PointF[4];
            OriginalColorArea[0].X = OrgColorgamut.Red_x;
            OriginalColorArea[0].Y = OrgColorgamut.Red_y;
            OriginalColorArea[1].X = OrgColorgamut.Green_x;
            OriginalColorArea[1].Y = OrgColorgamut.Green_y;
            OriginalColorArea[2].X = OrgColorgamut.Blue_x;
            OriginalColorArea[2].Y = OrgColorgamut.Blue_y;


            System.Drawing.PointF[] TargetColorArea = new System.Drawing.PointF[4];
            TargetColorArea[0].X = TargetColorgamut.Red_x;
            TargetColorArea[0].Y = TargetColorgamut.Red_y;
            TargetColorArea[1].X = TargetColorgamut.Green_x;
            TargetColorArea[1].Y = TargetColorgamut.Green_y;
            TargetColorArea[2].X = TargetColorgamut.Blue_x;
            TargetColorArea[2].Y = TargetColorgamut.Blue_y;


            this.TriangularArea(OriginalColorArea, ref p1);
            this.TriangularArea(TargetColorArea, ref p2);
            //求面积

            this.CPIA(OriginalColorArea, TargetColorArea, b, d, ref p3);

            // A zero-area gamut gives 0 instead of a division by zero. For example, an original
            // area of 0.10 and a shared area of 0.08 give 0.8.
            OrgColorCoverge = p1 == 0 ? 0 : p3 / p1;
            TargetColorCoverge = p2 == 0 ? 0 : p3 / p2;
        }

        #endregion

        #region 色温计算

        /// <summary>
        /// Returns 0 when a temperature is found and -1 when it is not. Tc is set through ref and
        /// stays 0 on failure. Each table row holds a value to interpolate in column 0, a u,v point
        /// in columns 1 and 2, and a line slope in column 3.
        /// </summary>
        public int GetColorTemperatureNew(double x, double y, ref int Tc)
        {
            double[,] u_v_table = new double[,] {{1667,  0.3371  ,  0.36051 ,  -113.8  },
{1695,  0.3339  ,  0.3604 ,  -67.9148  },
{1724,  0.3307  ,  0.3604 ,  -47.312  },

{1739,  0.3292  ,  0.36038  ,  -40.41  },
{1754,  0.3276  ,  0.3603 ,  -35.8251   },
{1786,  0.3243  ,  0.3602 ,  -28.3306          },

   {1818,      0.32119     ,   0.36011  , -23.2         }, 
    {1852,      0.3179      ,   0.3599  , -19.6059      },
    {1887,      0.3146      ,   0.3597  , -16.7841      },
    {1905,      0.3131      ,   0.35968 , -15.56        },
    {1923,      0.3114      ,   0.3595  , -14.5844      },
    {1961,      0.3082      ,  0.3593  , -12.7837      },
    {2000,      0.30496     ,   0.35906 , -11.29        },
    {2041,      0.3016      ,   0.3587  , -10.0914      },
    {2083,      0.2983      ,   0.3584  , -9.0647       },
    {2105,      0.29676     ,   0.35822 , -8.572         },
    {2128,      0.295       ,   0.358   , -8.1613       },
    {2174,      0.2918      ,   0.3575  , -7.3967       },
    {2222,      0.28854     ,   0.35713 , -6.711        },
    {2273,      0.2852      ,   0.3566  , -6.1341       },
    {2326,      0.2819      ,   0.356   , -5.6116       },
    {2353,      0.28032     ,   0.35575 , -5.365         },
    {2381,      0.2786      ,   0.3554  , -5.1511       },
    {2439,      0.2753      ,   0.3547  , -4.7368       },
    {2500,      0.2721      ,   0.35405 , -4.355         },
    {2564,      0.2688      ,   0.3532  , -4.0284       },
    {2632,      0.2659      ,   0.3548  , -3.7218       },
    {2667,      0.26394     ,   0.35198 , -3.576         },
    {2703,      0.2623      ,   0.3515  , -3.446        },
    {2778,      0.259       ,   0.3505  , -3.1944       },
    {2857,      0.25585     ,   0.34948 , -2.96         },
    {2941,      0.2526      ,   0.3483  , -2.7542       },
    {3030,      0.2494      ,   0.3471  , -2.5605      },
    {3077,      0.24787     ,   0.34653 , -2.465         },
    {3125,      0.2462      ,   0.3464  , -2.3814      },
    {3226,      0.2432      ,   0.3445  , -2.2164      },
    {3333,      0.24005     ,   0.34306 , -2.061       },
    {3448,      0.2369      ,   0.3415  , -1.9236      },
    {3571,      0.2339      ,   0.3398  , -1.7928      },
    {3636,      0.23243     ,   0.33901 , -1.728      },
    {3704,      0.2309      ,   0.3381  , -1.6705      },
    {3846,      0.228       ,   0.3363  , -1.5576      },
    {4000,      0.22507     ,   0.33436 , -1.45        },
    {4167,      0.2222      ,   0.3323  , -1.3533      },
    {4348,      0.2194      ,   0.3302  , -1.2613      },
    {4444,      0.21804     ,   0.32906 , -1.216       },
    {4545,      0.2166      ,   0.3279  , -1.1754      },
    {4762,      0.2141      ,   0.3255  , -1.0945      },
    {5000,      0.2114      ,   0.32309 , -1.017       },
    {5263,      0.2088      ,   0.3205  , -0.9481      },
    {5556,      0.2064      ,   0.3178  , -0.8814      },
    {5714,      0.20523     ,   0.31645 , -0.8484      },
    {5882,      0.2045      ,   0.3158  , -0.8191      },
    {6250,      0.2018      ,   0.3122  , -0.7605      },
    {6667,      0.1996      ,   0.30913 , -0.7043      },
    {7143,      0.1975      ,   0.3061  , -0.654       },
    {7692,      0.1955      ,   0.303   , -0.6058      },
    {8000,      0.19461     ,   0.30139 , -0.5817      },
    {8333,      0.1936      ,   0.2999  , -0.5607      },
    {9091,      0.1919      ,   0.2965  , -0.5187      },
    {10000,     0.19031     ,   0.29325 , -0.4787      },
    {11111,     0.18879     ,   0.28995 , -0.4426      },
    {12500,     0.18739     ,   0.28666 , -0.4094      },
    {14286,     0.18611     ,   0.2834  , -0.379       },
    {16667,     0.18494     ,   0.2802  , -0.3515      },
    {20000,     0.18388     ,   0.27708 , -0.3267      },
    {25000,     0.18293     ,   0.27407 , -0.3047      },
    {33333,     0.18208     ,   0.27118 , -0.2854      },
    {50000,     0.18132     ,   0.26845 , -0.2687      },
    {100000,    0.18065     ,   0.26589 , -0.2548      },
    {1000000,   0.1801      ,   0.2635  , -0.2434      }};
            double u = 0;
            double v = 0;
            double tmp_x = 0;
            double tmp_y = 0;
            double tmp_1 = 0;
            int increasetimes = 0;
            // Reset first, so a failed search leaves 0 and not a value from the caller.
            Tc = 0;

            // xy to CIE 1960 u,v. For x = y = 1/3 the denominator is about 6.333, so u ≈ 0.2105
            // and v ≈ 0.3158.
            u = (4 * x) / ((-2) * x + 12 * y + 3);
            v = (6 * y) / ((-2) * x + 12 * y + 3);
            double[] tmp_t = new double[71];
            double[] tmp_f = new double[71];
            double[] DisTance = new double[71];
            double[] u_s = new double[71]; //判断是否增函数

            for (int i = 0; i < 70; i++)
            {
                // Signed perpendicular distance from (u,v) to the line through row i's point with
                // row i's slope. Its sign tells which side of that line the point lies on.
                tmp_t[i] = v - u_v_table[i, 2] - u_v_table[i, 3] * (u - u_v_table[i, 1]);
                tmp_f[i] = Math.Sqrt(1 + Math.Pow(u_v_table[i, 3], 2));
                DisTance[i] = tmp_t[i] / tmp_f[i];
                tmp_t[i + 1] = v - u_v_table[i + 1, 2] - u_v_table[i + 1, 3] * (u - u_v_table[i + 1, 1]);
                tmp_f[i + 1] = Math.Sqrt(1 + Math.Pow(u_v_table[i + 1, 3], 2));
                DisTance[i + 1] = tmp_t[i + 1] / tmp_f[i + 1];

                u_s[i] = DisTance[i] / DisTance[i + 1];
                // A positive ratio means rows i and i+1 put the point on the same side. Zero, a
                // negative value or NaN sends the code to interpolation.
                if (u_s[i] > 0.0)
                {
                    increasetimes++;
                }
                else
                {
                    // tmp_x is the slope of the chord between the two rows' u,v points, and tmp_y
                    // is the slope at right angles to it. tmp_1 is the u coordinate where the
                    // perpendicular from (u,v) meets that chord.
                    tmp_x = (u_v_table[i + 1, 2] - u_v_table[i, 2]) / (u_v_table[i + 1, 1] - u_v_table[i, 1]);
                    tmp_y = -(1 / tmp_x);
                    tmp_1 = (v - tmp_y * u - (u_v_table[i, 2] - tmp_x * u_v_table[i, 1])) / (tmp_x - tmp_y);
                    // Linear interpolation in column 0 by the position of tmp_1 along the chord.
                    // If column 0 holds 4000 and 4167 and tmp_1 is halfway, Tc = 4083 after
                    // truncation. The loop does not stop, so a later sign change replaces an
                    // earlier one.
                    Tc = (int)(((tmp_1 - u_v_table[i, 1]) / (u_v_table[i + 1, 1] - u_v_table[i, 1])) * (u_v_table[i + 1, 0] - u_v_table[i, 0]) + u_v_table[i, 0]);

                }
            }

            // All 70 pairs on the same side means no bracketing pair was found, and the body
            // returns at once.
            while (increasetimes == 70)
            {
                return -1;
            }
            return 0;
        }

        #endregion
    }

    #region 

    /// <summary>
    /// double-Color-Gamut
    /// </summary>
    public struct DoubleColorGamutPARM
    {
        public double Red_x;
        public double Red_y;
        public double Green_x;
        public double Green_y;
        public double Blue_x;
        public double Blue_y;

        /// <summary>
        /// Widens each float coordinate to double.
        /// </summary>
        public DoubleColorGamutPARM(ColorGamutPARM colorGamut)
        {
            Red_x = colorGamut.Red_x;
            Red_y = colorGamut.Red_y;
            Green_x = colorGamut.Green_x;
            Green_y = colorGamut.Green_y;
            Blue_x = colorGamut.Blue_x;
            Blue_y = colorGamut.Blue_y;
        }
    }

    #endregion


    #region FILE CLASS

    /// <summary>
    /// 规格色域
    /// </summary>
    public class CommFunction
    {
        /// <summary>
        /// 色域名称枚举与中文的KV对
        /// </summary>
        public static Dictionary<string, string> ColorGamutdic
        {
            // Builds a new dictionary on each read, so changes a caller makes to it are not kept.
            // Keys are the stored identifiers and values are the display text.
            get
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("BT709", "BT.709");
                dic.Add("BT2020", "BT.2020");
                dic.Add("DCIP3", "DCI-P3");
                dic.Add("CUSTOM", "CUSTOM");
                dic.Add("SRGB", "sRGB");
                dic.Add("NSTC", "NSTC");
                dic.Add("PAL", "PAL");
                dic.Add("ADOBERGB", "AdobeRGB");
                dic.Add("LEDCIE", "LEDCIE");
                dic.Add("CLOSE", "CLOSE");
                dic.Add("LED709", "LED.709");
                dic.Add("LED2020", "LED.2020");
                return dic;
            }
        }
    }
    #endregion

    #region 文件同步

    /// <summary>
    /// 文件改变处理函数
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <param name="filterName">过滤的文件名称</param>
    public delegate void CreatedHandle(string filePath, string filterName);
    public delegate void DeletedHandle(string filePath, string filterName);
    public delegate void RenamedHandle(string filePath, string filterName);
    public delegate void ChangedHandle(string filePath, string filterName);

    /// <summary>
    /// 文本监听类
    /// </summary>
    public class NovaFileSystemWather
    {
        /// <summary>
        /// 文件监听器
        /// </summary>
        private FileSystemWatcher fsWather;

        public event RenamedHandle OnRenamed;
        public event CreatedHandle OnCreated;
        public event DeletedHandle OnDeleted;
        public event ChangedHandle OnChanged;

        private string filterName = string.Empty;

        /// <summary>
        /// Creates the directory if it is missing. Nothing is raised until Start sets
        /// EnableRaisingEvents.
        /// </summary>
        public NovaFileSystemWather(string path, string filter)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            this.filterName = filter;
            fsWather = new FileSystemWatcher(path);
            fsWather.IncludeSubdirectories = false;
            // Only .txt files reach the handlers, so filterName must be a .txt name to ever match.
            fsWather.Filter = "*.txt";
            fsWather.Renamed += new RenamedEventHandler(fsWather_Renamed);
            fsWather.Changed += new FileSystemEventHandler(fsWather_Changed);
            fsWather.Created += new FileSystemEventHandler(fsWather_Created);
            fsWather.Deleted += new FileSystemEventHandler(fsWather_Deleted);
        }

        /// <summary>
        /// Watcher events arrive on a FileSystemWatcher worker thread, not the UI thread.
        /// </summary>
        public void Start()
        {
            this.fsWather.EnableRaisingEvents = true;
        }

        /// <summary>
        /// 停止监听
        /// </summary>
        public void Stop()
        {          
            this.fsWather.EnableRaisingEvents = false;
        }

        /// <summary>
        /// 屏更新监听
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void fsWather_Renamed(object sender, RenamedEventArgs e)
        {
            // The handler is called only when the event name matches filterName exactly. For a
            // rename, e.Name is the new name, so only renames to the watched file fire.
            if (OnRenamed != null && e.Name == this.filterName)
            {
                this.OnRenamed(e.FullPath, e.Name);
            }
        }

        private void fsWather_Created(object sender, FileSystemEventArgs e)
        {
            if (OnCreated != null && e.Name == this.filterName)
            {
                this.OnCreated(e.FullPath, e.Name);
            }
        }

        private void fsWather_Deleted(object sender, FileSystemEventArgs e)
        {
            if (OnDeleted != null && e.Name == this.filterName)
            {
                this.OnDeleted(e.FullPath, e.Name);
            }
        }

        /// <summary>
        /// 屏更新修改
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void fsWather_Changed(object sender, FileSystemEventArgs e)
        {
            if (OnChanged != null && e.Name == this.filterName)
            {
                this.OnChanged(e.FullPath, e.Name);
            }
        }
    }
    #endregion

    #region 色域下拉框
    public class ColorGamutModel
    {
        public int index { get; set; }
        public string name { get; set; }
        public string datatag { get; set; }       
    }
    #endregion

    #region ColorGamut
    public class ColorGamut
    {
        public string ColorGamutName { get; set; }
        public List<ColorItem> ColorItemList { get; set; }


        /// <summary>
        /// Deep-copies the name and every item into obj, which must be a ColorGamut. Another type
        /// throws on the cast, null returns false, and a null ColorItemList in this object throws.
        /// </summary>
        public bool CopyTo(object obj)
        {
            ColorGamut ret = (ColorGamut)obj;
            if (ret == null)
                return false;
            ret.ColorGamutName = this.ColorGamutName;
            // A fresh list is used, so later changes to either list do not affect the other.
            ret.ColorItemList = new List<ColorItem>();
            for (int i = 0; i < this.ColorItemList.Count; i++)
            {
                ColorItem item = new ColorItem()
                {
                    ColLedType = this.ColorItemList[i].ColLedType,
                    LedCx = this.ColorItemList[i].LedCx,
                    LedCy = this.ColorItemList[i].LedCy,
                    LedLum = this.ColorItemList[i].LedLum
                };
                ret.ColorItemList.Add(item);            
            }
            return true;
        }     
    }

    /// <summary>
    /// One LED colour entry: its type, luminance and x,y chromaticity.
    /// </summary>
    public class ColorItem
    {
        public LedType ColLedType { get; set; }
        public double LedLum { get; set; }
        public float LedCx { get; set; }
        public float LedCy { get; set; }  
    }
    #endregion 
}
