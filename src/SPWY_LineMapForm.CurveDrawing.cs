/*
 * Draws fitted settlement curves and their rate curves, either on the form's canvas or as DXF text
 * and polylines, and builds the chart title. GetFunctionsY evaluates fitted model n after scaling
 * days by m_fRegDays and shifting them by RegressX0[n], and reports RegressY0[n] minus the model
 * minus fh0. Index 19 instead blends the listed models, weighting each by the inverse of column 6
 * of m_fFunctionsParamaters. FromDaysGetCurveXY turns these values into pixel positions clamped to
 * the plot area. DrawRegressCurveLines walks m_iRegressDrawingList, or only the current curve, and
 * draws each curve and its rate curve; the drawing code shares m_pFun's pen, the m_Dxf point chain
 * and the label state. GetFunctionsSpeedDate finds where a model's rate reaches a given value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Settlement10x
{
    public partial class SPWY_LineMapForm : Form
    {

		/// <summary>
		/// Finds the model abscissa at which fitted model FunctionsN reaches the rate Speed, and
		/// returns it with RegressX0 subtracted. Closed-form cases solve f'(t) = -Speed, matching
		/// the sign flip in GetFunctionsY. Cases 2, 4, 6, 7, 11 and 13 instead step t upward by 1
		/// from RegressX0 until the rate's magnitude is at most Speed.
		/// </summary>
		private double GetFunctionsSpeedDate(double Speed, int FunctionsN)
		{
			double temp, fr, fs, fd;
			// yy0 is the fallback: any case that leaves temp at 0 or gives up returns the fit's
			// origin.
			double yy0 = -RegressX0[FunctionsN];

			// Rates below 1e-6, including zero and negatives, return the origin at once, and the
			// loop exit tests below compare against a positive Speed.
			if(Speed < 1e-6) return yy0;

			temp = 0;

			// A linear model's rate is constant, so case 0 has no crossing; case 14 and indices
			// without a case, including 19, also give yy0. Case 8's rate b/t equals -Speed at t =
			// -b/Speed; for example b = -10 and Speed = 0.5 give 20.
			switch (FunctionsN)
			{
				// case0:	f(t) = a+bt
				case 0:		temp = 0;	break;
				// case1:	f(t) = at^b;
				case 1:
					// The rate is a*b*t^(b-1), and solving a*b*t^(b-1) = -Speed needs a*b to be
					// negative so the logarithm's argument is positive. For a = -2, b = 0.5 and
					// Speed = 0.25: ln(0.25)/(-0.5) = 2.77, exp gives 16, and -1/sqrt(16) = -0.25.
					if (m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2] < 0)
					{
						fr = Math.Log(-Speed / (m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2]));
						// At b = 1 the rate is constant and 1/(b-1) would divide by zero.
						if (Math.Abs(m_fFunctionsParamaters[1, 2] - 1) > 1e-6)
						{
							temp = fr / (m_fFunctionsParamaters[1, 2] - 1);
							temp = Math.Exp(temp);
						}
						else temp = 0;
					}
					else temp = 0;
					break;
				// case2:	f(t) = a/(1+b*t^c)
				case 2:
					// Stepping search: fs advances by 1 from RegressX0. fr holds the rate
					// magnitude a*b*c*fs^(c-1)/(1+b*fs^c)^2 at the current fs, and fd holds the
					// value from the previous step.
					fs = RegressX0[FunctionsN];
					// Starting fr above Speed forces at least one pass. Starting fd at 200000
					// means the first comparison fails only for a larger rate.
					fr = Speed + 1;
					fd = 200000;
					while (Math.Abs(fr) > Speed)
					{
						fr = 1 + m_fFunctionsParamaters[2, 2] *
							Math.Pow(fs, m_fFunctionsParamaters[2, 3]);
						fr = fr * fr;
						// A squared denominator near zero means the rate blows up, so the search
						// gives up.
						if (fr > 1e-6)
							fr = (m_fFunctionsParamaters[2, 1] * m_fFunctionsParamaters[2, 2]
								* m_fFunctionsParamaters[2, 3] *
								Math.Pow(fs, m_fFunctionsParamaters[2, 3] - 1)) / fr;
						else
						{
							temp = 0;
							return yy0;
						}
						// The rate magnitude must shrink by more than 1e-7 at every step, so a
						// rate that stalls or grows ends the search with yy0 instead of looping
						// on.
						if (Math.Abs(fr) + 1e-7 > Math.Abs(fd))
						{
							temp = 0;
							return yy0;
						}
						fd = fr;
						// fs is incremented after the rate is computed, so the loop exits one step
						// past the first point whose rate is at most Speed. For example, rates 3,
						// 1.5 and 0.8 at fs = 0, 1 and 2 with Speed 1 leave fs = 3.
						fs++;
					}
					temp = fs;
					break;
				// case3:	f(t) = a*e^(bt);
				case 3:
					// The rate is a*b*e^(bt), so t = ln(-Speed/(a*b))/b, which needs a*b to be
					// negative. If |a*b| is at most 1e-6, temp stays 0.
					fr = m_fFunctionsParamaters[3, 1] * m_fFunctionsParamaters[3, 2];
					if (Math.Abs(fr) > 1e-6)
					{
						if (-Speed / fr > 1e-6)
						{
							fs = Math.Log(-Speed / fr);
							if (Math.Abs(m_fFunctionsParamaters[3, 2]) > 1e-6) temp = fs / m_fFunctionsParamaters[3, 2];
							else temp = 0;
						}
						else temp = 0;
					}
					break;
				// case4: f(t) = a*exp(b/t);
				case 4:
					// The same stepping search, with rate magnitude a*b*exp(b/fs)/fs^2.
					fs = RegressX0[FunctionsN];
					fr = Speed + 1;
					fd = 200000;
					while (Math.Abs(fr) > Speed)
					{
						// An fs near zero is skipped without updating fd, while fs still advances
						// past it.
						if (Math.Abs(fs) > 1e-6)
						{
							fr = m_fFunctionsParamaters[4, 1] * m_fFunctionsParamaters[4, 2] *
								Math.Exp(m_fFunctionsParamaters[4, 2] / fs) / (fs * fs);
							if (Math.Abs(fr) + 1e-7 > Math.Abs(fd))
							{
								temp = 0;
								return yy0;
							}
							fd = fr;
						}
						fs++;
					}
					temp = fs;
					break;
				// case5:	f(t) = a/(1+b*e^(ct));
				case 5:
					// With b or c at zero the model has no varying part, and c also divides the
					// final logarithm.
					if (Math.Abs(m_fFunctionsParamaters[5, 3]) < 1e-6) return yy0;
					if (Math.Abs(m_fFunctionsParamaters[5, 2]) < 1e-6) return yy0;
					// With u = e^(ct), f'(t) = -Speed becomes Speed*(1+b*u)^2 = a*b*c*u. That is
					// the quadratic Speed*b^2*u^2 + (2*Speed*b - a*b*c)*u + Speed = 0; fr is minus
					// its middle coefficient and fd is its discriminant.
					fs = m_fFunctionsParamaters[5, 1] *
						m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 3];
					temp = m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 2];
					fr = fs - 2 * Speed * m_fFunctionsParamaters[5, 2];
					fd = fr * fr - 4 * Speed * temp * Speed;
					// A negative discriminant, or one within 1e-6 of zero, means the rate never
					// reaches Speed.
					if (fd < 1e-6) return yy0;
					fd = Math.Sqrt(fd);
					fs = (fr - fd) / (2 * temp * Speed);
					temp = (fr + fd) / (2 * temp * Speed);
					// The larger root is kept, and it must be positive for t = ln(u)/c to exist.
					if (temp > fs) fs = temp;
					if (fs < 1e-6) return yy0;
					temp = Math.Log(fs) / m_fFunctionsParamaters[5, 3];
					break;
				// case6:	f(t) = 1/(a+b*e^(-t));
				case 6:
					// Stepping search with rate -b*e^(-fs)/(a+b*e^(-fs))^2; only its magnitude is
					// compared.
					fs = RegressX0[FunctionsN];
					fr = Speed + 1;
					fd = 200000;
					while (Math.Abs(fr) > Speed)
					{
						// The search stops with yy0 once |fs| passes 713, which bounds how far it
						// can step.
						if (Math.Abs(fs) > 713) return yy0;
						fr = m_fFunctionsParamaters[6, 1] + m_fFunctionsParamaters[6, 2] * Math.Exp(-fs);
						fr *= fr;
						// A squared denominator at or below 1e-5 is treated as a blown-up rate.
						if (fr > 1e-5) fr = -(m_fFunctionsParamaters[6, 2] * Math.Exp(-fs)) / fr;
						else return yy0;
						if (Math.Abs(fr) + 1e-7 > Math.Abs(fd))
						{
							temp = 0;
							return yy0;
						}
						fd = fr;
						fs++;
					}
					temp = fs;
					break;
				// case7: f(t) = a+b/ln(t);
				case 7:
					// Stepping search with rate b/(fs*ln(fs)^2), the negative of the derivative of
					// a+b/ln(t).
					fs = RegressX0[FunctionsN];
					fr = Speed + 1;
					fd = 200000;
					while (Math.Abs(fr) > Speed)
					{
						// ln(t) is only defined for t above zero and is zero at t = 1; those t
						// are skipped.
						if (fs > 1e-6 && Math.Abs(fs - 1) > 1e-6)
						{
							fr = Math.Log(fs);
							fr = m_fFunctionsParamaters[7, 2] / (fs * fr * fr);
							if (Math.Abs(fr) + 1e-7 > Math.Abs(fd))
							{
								temp = 0;
								return yy0;
							}
							fd = fr;
						}
						fs++;
					}
					temp = fs;
					break;
				// case8:	f(t) = a+b*ln(t);
				case 8:		temp = -m_fFunctionsParamaters[8, 2] / Speed; break;
				// case9:	f(t) = t/(a+b*t);
				case 9:
					// In GetFunctionsY this model is x/(p2 + p1*x), with p1 multiplying x. Its
					// rate p2/(p2+p1*x)^2 equals -Speed at x = (sqrt(-p2/Speed) - p2)/p1, and p1
					// near zero would divide by zero. For p2 = -4, p1 = 1 and Speed = 1: x =
					// (2+4)/1 = 6, and -4/(−4+6)^2 = -1.
					if (Math.Abs(m_fFunctionsParamaters[9, 1]) < 1e-6) return yy0;
					fr = -m_fFunctionsParamaters[9, 2] / Speed;
					// If -p2/Speed is not positive there is no real square root, so temp stays 0.
					if (fr < 1e-6) temp = 0;
					else temp = (Math.Sqrt(fr) - m_fFunctionsParamaters[9, 2]) /
						m_fFunctionsParamaters[9, 1];
					break;
				// case10: f(t) = a*t/(b+t);
				case 10:
					// a*x/(b+x) has rate a*b/(b+x)^2. Setting it to -Speed gives x =
					// sqrt(-a*b/Speed) - b, which is real only when a*b is negative.
					fr = -m_fFunctionsParamaters[10, 1] * m_fFunctionsParamaters[10, 2] / Speed;
					if (fr < 1e-6) temp = 0;
					else temp = Math.Sqrt(fr) - m_fFunctionsParamaters[10, 2];
					break;
				// case11: f(t) = a*t*exp(bt);
				case 11:
					// Stepping search with rate -a*e^(b*fs)*(1+b*fs), the negative of the
					// derivative of a*t*e^(bt).
					fs = RegressX0[FunctionsN];
					fr = Speed + 1;
					fd = 200000;
					while (Math.Abs(fr) > Speed)
					{
						// The search stops with yy0 once |b*fs| exceeds 713, which bounds the
						// exponent passed to Math.Exp.
						if (Math.Abs(m_fFunctionsParamaters[11, 2] * fs) > 713) return yy0;
						fr = m_fFunctionsParamaters[11, 1] * Math.Exp(m_fFunctionsParamaters[11, 2] * fs);
						fr = -fr * (1 + fs * m_fFunctionsParamaters[11, 2]);
						if (Math.Abs(fr) + 1e-7 > Math.Abs(fd))
						{
							temp = 0;
							return yy0;
						}
						fd = fr;
						fs++;
					}
					temp = fs;
					break;
				// case12: f(t) = a*(1-exp(bt));
				case 12:
					// The rate -a*b*e^(bt) equals -Speed where e^(bt) = Speed/(a*b), so t =
					// ln(Speed/(a*b))/b. A b near zero would divide by zero, and a ratio at or
					// below 1e-5 leaves temp at 0.
					if (Math.Abs(m_fFunctionsParamaters[12, 2]) < 1e-7) return yy0;
					fr = Speed / (m_fFunctionsParamaters[12, 1] * m_fFunctionsParamaters[12, 2]);
					if (fr > 1e-5) temp = Math.Log(fr) / m_fFunctionsParamaters[12, 2];
					else temp = 0;
					break;
				// case13: m次多项式，数值逆算法
				case 13:
					// Steps on the polynomial's derivative, the sum of j*m_fPoly[j]*fs^(j-1) for j
					// from 1 to m_iPolyEcof, negated.
					fs = RegressX0[FunctionsN];
					fr = Speed + 1;
					fd = 200000;
					while (Math.Abs(fr) > Speed)
					{
						fr = 0;
						for (int j = 1; j < m_iPolyEcof + 1; j++)
						{
							double fg = Math.Pow(fs, j - 1);
							fr += j * m_fPoly[j] * fg;
						}
						fr = -fr;
						if (Math.Abs(fr) + 1e-7 > Math.Abs(fd))
						{
							temp = 0;
							return yy0;
						}
						fd = fr;
						fs++;
					}
					temp = fs;
					break;
				// case14: Fourier级数
				case 14:                  
					// No rate crossing is solved for the Fourier model, so it returns yy0.
					temp = 0;
					break;
				default:
					break;
			}

			// The closed forms give absolute t values; subtracting RegressX0 undoes the shift that
			// GetFunctionsY adds to its input.
			return temp + yy0;
		}

		/// <summary>
		/// Builds m_cMapName from the period range, the building and layer names, the point name or
		/// names and the chart kind in m_iMapType, arranged by m_iMapNameType. m_cMapName is left
		/// unchanged when m_iMapType is outside 0 to 2 or the name type is outside 0 to 5.
		/// </summary>
		private void GetSettlementMapName()
        {
            //	作图类图名称
			int BeginOrder, EndOrder;
            string allName = " ";
			// The combo indices are zero-based, so the first period shows as 1.
			BeginOrder = comboBox3.SelectedIndex + 1;
			EndOrder = comboBox4.SelectedIndex + 1;
			// OrderName ends with the parenthesis that closes the one placed before BeginOrder, so
			// periods 1 to 12 read "(1-12" followed by OrderName.
			const string OrderName = "期)";
			string lname;
			// m_bDegsinMap selects the longer line label.
			if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap) lname = "监测线";
			else lname = "线";
            // The building and layer names are byte arrays converted by FromBytesToString; both
            // come from the BuildingName field of their record.
            string sbuilding = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);

            // allName keeps its single-space default for any other map type, but none of the
            // naming blocks below run in that case.
            switch (m_iMapType)
            {
                // 单点水平位移过程线(工程-监测层-点名-起始期-结束期)
                case 0:
                    // The bracketed part is the displacement type that GetWYType derives from the
                    // configured point type and the layer's point type.
                    allName = "水平位移(" + m_pFun.GetWYType(m_MapParameters.LineMapCfg.ThisCfg.m_cPointType,
                        m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) +
                        ")过程" + lname + "(" + BeginOrder.ToString() + "-" + EndOrder.ToString() + OrderName;
                    break;
                // 单点水平位移差过程线(工程-监测层-点名-起始期-结束期)
                case 1:
                    allName = "水平位移差(" + m_pFun.GetWYType(m_MapParameters.LineMapCfg.ThisCfg.m_cPointType,
                        m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) +
                        ")过程" + lname + "(" + BeginOrder.ToString() + "-" + EndOrder.ToString() + OrderName;
                    break;
                // 某层单点平均水平位移
                case 2:
                    allName = "平均水平位移(" + m_pFun.GetWYType(m_MapParameters.LineMapCfg.ThisCfg.m_cPointType,
                        m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) +
                        ")过程" + lname + "(" + BeginOrder.ToString() + "-" + EndOrder.ToString() + OrderName;
                    break;
            }

			// Single-point charts append m_cPointName. The six name types differ only in whether
			// the project and building appear and whether parts are bracketed.
			if (m_iMapType == 0)
			{
				switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
				{
					// 工程-建筑物-点名-线型名
					case 0:
						m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" +
									sbuilding + "-" + m_cPointName + "-" + allName;
						break;
					// [工程]-[建筑物]-[点名]-线型名
					case 1:
						m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) +
									"]-[" + sbuilding + "]-[" + m_cPointName + "]-" + allName;
						break;
					// 建筑物-点名-线型名
					case 2:
						m_cMapName = sbuilding + "-" + m_cPointName + "-" + allName;
						break;
					// [建筑物]-[点名]-线型名
					case 3:
						m_cMapName = "[" + sbuilding + "]-[" + m_cPointName + "]-" + allName;
						break;
					// 点名-线型名
					case 4:
						m_cMapName = m_cPointName + "-" + allName;
						break;
					// [点名]-线型名
					case 5:
						m_cMapName = "[" + m_cPointName + "]-" + allName;
						break;
					default:
						break;
				}
			}

            // Difference charts put the two names m_cErrorPointName1 and m_cErrorPointName2 where
            // the single point name would go.
            if (m_iMapType == 1)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    // 工程-建筑物-点名-线型名
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" +
                                    sbuilding + "-(" + m_cErrorPointName1 + "-" +
                                    m_cErrorPointName2 + ")-" + allName;
                        break;
                    // [工程]-[建筑物]-[点名]-线型名
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) +
                                    "]-[" + sbuilding + "]-(" + m_cErrorPointName1 + "-" +
                                    m_cErrorPointName2 + ")-" + allName;
                        break;
                    // 建筑物-点名-线型名
                    case 2:
                        m_cMapName = sbuilding + "-(" + m_cErrorPointName1 + "-" +
                                    m_cErrorPointName2 + ")-" + allName;
                        break;
                    // [建筑物]-[点名]-线型名
                    case 3:
                        m_cMapName = "[" + sbuilding + "]-(" + m_cErrorPointName1 + "-" +
                                    m_cErrorPointName2 + ")-" + allName;
                        break;
                    // 点名-线型名
                    case 4:
                        m_cMapName = m_cErrorPointName1 + "-" + m_cErrorPointName2 + "-" + allName;
                        break;
                    // [点名]-线型名
                    case 5:
                        m_cMapName = "[" + m_cErrorPointName1 + "]-[" + m_cErrorPointName2 + "]-" + allName;
                        break;
                    default:
                        break;
                }
            }

            // Layer-average charts have no point name, so name types 4 and 5 give the same text as
            // 2 and 3.
            if (m_iMapType == 2)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    // 工程-建筑物-线型名
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + sbuilding + "-" + allName;
                        break;
                    // [工程]-[建筑物]-线型名
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + sbuilding + "]-" + allName;
                        break;
                    // 建筑物-线型名
                    case 2:
                        m_cMapName = sbuilding + "-" + allName;
                        break;
                    // [建筑物]-线型名
                    case 3:
                        m_cMapName = "[" + sbuilding + "]-" + allName;
                        break;
                    // 建筑物-线型名
                    case 4:
                        m_cMapName = sbuilding + "-" + allName;
                        break;
                    // [建筑物]-线型名
                    case 5:
                        m_cMapName = "[" + sbuilding + "]-" + allName;
                        break;
                    default:
                        break;
                }
            }
        }

		// 绘制拟合曲线
		private void DrawRegressCurveLines(bool ToCanvas)
		{
			int i;

			// With the only-current box ticked and a curve selected, only that curve is drawn.
			// Otherwise each of the 20 slots of m_iRegressDrawingList holding a non-negative index
			// is drawn, and a negative entry is an empty slot. The rate curve follows each fitted
			// curve when the configuration enables it.
			if (OnlyDrawingCurrentRegress.Checked && m_iCurrentRegressCurve >= 0)
			{
				DrawingRegressFunctionsCurve(ToCanvas, m_iCurrentRegressCurve);
				if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
					DrawingRegressFunctionsSpeedCurve(ToCanvas, m_iCurrentRegressCurve);
			}
			else
			{
				for (i = 0; i < 20; i++)
				{
					if (m_iRegressDrawingList[i] >= 0)
					{
						DrawingRegressFunctionsCurve(ToCanvas, m_iRegressDrawingList[i]);
						if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
							DrawingRegressFunctionsSpeedCurve(ToCanvas, m_iRegressDrawingList[i]);
					}
				}
			}
		}

		// 绘制拟合曲线的变速率曲线
		private void DrawingRegressFunctionsSpeedCurve(bool ToCanvas, int FunctionsN)
		{
			// ToCanvas chooses between drawing on m_MapParameters.Canvas through m_pFun and
			// writing text and a polyline through m_DXFR14Form. DXF y values are flipped as
			// iHeight - y.
			double fdis, x1, y1;
			double x3 = 0, y4 = 0;
			double[] xc = new double[1], yc = new double[1];
			int[] llinetype = new int[1];
			int i;
			bool ispen;
			string mystr;

			// The returned type selects a solid curve (0) or a dashed one (1), and llinetype[0]
			// receives the DXF color.
			i = SetCurveColorAndType(m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementSpeedCurveType,
				m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor, FunctionsN, llinetype);

			// Only the solid branch writes DXF points, so DXF output always uses it.
			if(!ToCanvas) i = 0;

			// The curve under inspection is recolored with the configured current-rate color,
			// overriding the color chosen just above.
			if (m_iCurrentRegressCurve == FunctionsN)
			{
				m_pFun.m_pen.Color = m_pSysconfig.ThisData.iCurrentSpeedRegressColor;
				llinetype[0] = m_pFun.GetDXFColor(m_pSysconfig.ThisData.iCurrentSpeedRegressColor);
			}

			// 转换为位图坐标和对应的值
			FromDaysGetSpeedCurveXY(FunctionsN, m_iStartDrawingDays, xc, yc);

			// 输出当前的速率
			if (m_iCurrentRegressCurve == FunctionsN)
			{
				// The pixel y is turned back into a rate with the inverse of a linear map: scale
				// m_fSpeedScaleH, origin m_fMinSpeedH, and a top margin of two note-font heights
				// below iInnerTop. The label value is that rate times m_fRegDays and fSpeedEcof,
				// divided by 1000.
				y1 = (yc[0] - m_MapParameters.iInnerTop - 2 * m_MapParameters.iNoteFontHeight) / m_fSpeedScaleH + m_fMinSpeedH;
				mystr = m_pFun.MyFloatToStr00(y1 * m_fRegDays * m_MapParameters.fSpeedEcof / 1000,
					m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit], m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);

				if (ToCanvas)
				{
					// The value and its unit are stacked one font height apart, just right of the
					// first point.
					m_pFun.TextOutA(m_MapParameters.Canvas, xc[0] + 4,
						yc[0] - m_MapParameters.iNoteFontHeight, mystr);
					m_pFun.TextOutA(m_MapParameters.Canvas, xc[0] + 4, yc[0],
						m_MapParameters.cSpeedUnit);
				}
				else
				{
					m_DXFR14Form.TextToDxf(xc[0] + 2, m_MapParameters.iHeight - (yc[0] - m_MapParameters.iNoteFontHeight), 8, mystr);
					m_DXFR14Form.TextToDxf(xc[0] + 2, m_MapParameters.iHeight - yc[0], 8, m_MapParameters.cSpeedUnit);
				}
			}

			if (ToCanvas) m_pFun.MoveTo(xc[0], yc[0]);
			else
			{
				// m_Dxf is a head node that holds no point here. Points are chained after it
				// through m_DxfN, which always refers to the last node, and the whole chain is
				// passed to PolyLineToDxf.
				m_Dxf = new TOutLines();
				m_DxfN = m_Dxf;
				m_DxfN.Next = null;
				m_DxfN.Next = new TOutLines();
				m_DxfN = m_DxfN.Next;
				m_DxfN.ThisData.x = xc[0];
				m_DxfN.ThisData.y = m_MapParameters.iHeight - yc[0];
				m_DxfN.Next = null;
			}


			// x1 and y1 are the anchor from which the dashed branch measures how far the curve has
			// run.
			x1 = xc[0]; y1 = yc[0];

			switch (i)
			{
				//	连续线
				//*****************************************************
				case 0:
					// Sampling runs up to but not including m_iEndDrawingDays + 1, so with a step
					// of 0.5 over days 0 to 10 the last sample is day 10.5.
					for (double ii = m_iStartDrawingDays; ii < m_iEndDrawingDays + 1; ii += m_fDrawingStep)
					{
						// 转换为位图坐标和对应的值
						FromDaysGetSpeedCurveXY(FunctionsN, ii, xc, yc);
						if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, xc[0], yc[0]);
						else
						{
							var tOutLines = new TOutLines();
							m_DxfN.Next = tOutLines;
							m_DxfN = tOutLines;
							m_DxfN.ThisData.x = xc[0];
							m_DxfN.ThisData.y = m_MapParameters.iHeight - yc[0];
							m_DxfN.Next = null;
						}
					}

					if (!ToCanvas) m_DXFR14Form.PolyLineToDxf(m_Dxf, llinetype[0]);

					break;

				//	弯曲线
				//*****************************************************
				case 1:
					// Dashes are drawn on the canvas only. While the pen is down, each sample is
					// joined to the last until the distance from the anchor exceeds 10 pixels, and
					// then the pen lifts. While it is up, nothing is drawn until the distance
					// exceeds 5 pixels, and then MoveTo restarts. Each crossing resets the anchor,
					// giving dashes of about 10 pixels and gaps of about 5.
					ispen = true;
					for (double ii = m_iStartDrawingDays; ii < m_iEndDrawingDays + 1; ii += m_fDrawingStep)
					{
						// 转换为位图坐标和对应的值
						FromDaysGetSpeedCurveXY(FunctionsN, ii, xc, yc);
						i = 5;
						if (ispen)
						{
							x3 = xc[0]; y4 = yc[0]; i = 10;
						}
						fdis = Math.Sqrt((x1 - xc[0]) * (x1 - xc[0]) + (y1 - yc[0]) * (y1 - yc[0]));
						if (fdis > i)
						{
							if (ispen) { ispen = false; }
							else
							{
								m_pFun.MoveTo(xc[0], yc[0]);
								ispen = true;
							}
							x1 = xc[0];
							y1 = yc[0];
						}
						else if (ispen) m_pFun.LineTo(m_MapParameters.Canvas, x3, y4);
					}

					// Ends the line at the last sample, which is also where the end label is
					// placed.
					m_pFun.LineTo(m_MapParameters.Canvas, xc[0], yc[0]);
					break;
			}

			//{ 输出最后拟合的速率}
			if (m_iCurrentRegressCurve == FunctionsN)
			{
				// The end label takes its value directly from the rate functions at
				// m_iEndDrawingDays, with index 19 using the weighted blend; y1 is reused for it.
				if (FunctionsN == 19) y1 = GetALLFunctionsSpeedY(m_iEndDrawingDays);
				else y1 = GetFunctionsSpeedY(m_iEndDrawingDays, FunctionsN);
				mystr = m_pFun.MyFloatToStr00(y1 * m_fRegDays * m_MapParameters.fSpeedEcof / 1000,
					m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit], m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);

				if (ToCanvas)
				{
					m_pFun.TextOutA(m_MapParameters.Canvas, xc[0] + 4,
						yc[0] - m_MapParameters.iNoteFontHeight, mystr);
					m_pFun.TextOutA(m_MapParameters.Canvas, xc[0] + 4, yc[0],
						m_MapParameters.cSpeedUnit);
				}
				else
				{
					m_DXFR14Form.TextToDxf(xc[0] + 2, m_MapParameters.iHeight - (yc[0] - m_MapParameters.iNoteFontHeight), 8, mystr);
					m_DXFR14Form.TextToDxf(xc[0] + 2, m_MapParameters.iHeight - yc[0], 8, m_MapParameters.cSpeedUnit);
				}

				// {预测}
				if ((int)xc[0] < m_MapParameters.iInnerRight - 1)
				{
					// Red applies to the canvas pen; the DXF polyline keeps llinetype[0].
					m_pFun.m_pen.Color = Color.Red;
					if (ToCanvas) m_pFun.MoveTo(xc[0], yc[0]);
					else
					{
						m_Dxf = new TOutLines();
						m_DxfN = m_Dxf;
						m_DxfN.Next = null;
						m_DxfN.Next = new TOutLines();
						m_DxfN = m_DxfN.Next;
						m_DxfN.ThisData.x = xc[0];
						m_DxfN.ThisData.y = m_MapParameters.iHeight - yc[0];
						m_DxfN.Next = null;
					}
					ispen = true;
					// The prediction runs from the last regression point's day for m_fPrefictH
					// more days. DXF points go into a fresh chain, while canvas points use the
					// same dashing with a 2-pixel gap threshold.
					for (double ii = m_pRegressEndPoint.ThisData.Days; ii < m_pRegressEndPoint.ThisData.Days +
						m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH; ii += m_fDrawingStep)
					{
						// 转换为位图坐标和对应的值
						FromDaysGetSpeedCurveXY(FunctionsN, ii, xc, yc);
						if (!ToCanvas)
						{
							var tOutLines = new TOutLines();
							m_DxfN.Next = tOutLines;
							m_DxfN = tOutLines;
							m_DxfN.ThisData.x = xc[0];
							m_DxfN.ThisData.y = m_MapParameters.iHeight - yc[0];
							m_DxfN.Next = null;
						}
						else
						{
							i = 2;
							if (ispen)
							{
								x3 = xc[0]; y4 = yc[0]; i = 10;
							}
							fdis = Math.Sqrt((x1 - xc[0]) * (x1 - xc[0]) + (y1 - yc[0]) * (y1 - yc[0]));
							if (fdis > i)
							{
								if (ispen) { ispen = false; }
								else
								{
									m_pFun.MoveTo(xc[0], yc[0]);
									ispen = true;
								}
								x1 = xc[0];
								y1 = yc[0];
							}
							else if (ispen) m_pFun.LineTo(m_MapParameters.Canvas, x3, y4);
						}
					}

					if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, xc[0], yc[0]);
					else
						m_DXFR14Form.PolyLineToDxf(m_Dxf, llinetype[0]);
				}
			}
		}

		// 设置曲线颜色和类型，按照是否绘制单条拟合曲线进行分类
		// 输出值Ltype外加输出值llinetype为DXF线型
		private int SetCurveColorAndType(int Ltype, Color cColor, int FunctionsN, int[] dxfColor) 
		{
			// Ltype is returned unchanged, and dxfColor is a one-element array that serves as an
			// output slot. When all curves are drawn, the palette entry m_fColors[FunctionsN]
			// replaces cColor so that each function keeps its own color.
			int temp = Ltype;
			// 等于多线的曲线颜色和类型
			m_pFun.m_pen.Color = cColor;
			dxfColor[0] = m_pFun.GetDXFColor(cColor);
			if (!OnlyDrawingCurrentRegress.Checked)// 所有曲线
			{
				m_pFun.m_pen.Color = m_pFun.m_fColors[FunctionsN];
				dxfColor[0] = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
			}
			return temp;
		}

		private void FromDaysGetCurveXY(int FunctionsN, double fDays, double[] xx, double[] yy)
		{
			// Index 19 is the weighted blend of all listed models.
			double bx, by;

			if (FunctionsN == 19) by = GetALLFunctionsY(fDays);
			else by = GetFunctionsY(fDays, FunctionsN);

			// 转换为位图坐标
			by = (by - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleH + m_MapParameters.iInnerTop;
			// Days map to x and values map to y linearly, with larger values plotted lower. For
			// example, fDays = 30, iDay0 = 10, fDrawingScaleD = 2 and iInnerLeft = 50 give bx =
			// 90.
			bx = (fDays - m_MapParameters.iDay0) * m_MapParameters.fDrawingScaleD + m_MapParameters.iInnerLeft;
			// 判断是否是有效点
			if (bx < m_MapParameters.iInnerLeft) bx = m_MapParameters.iInnerLeft;
			if (bx > m_MapParameters.iInnerRight) bx = m_MapParameters.iInnerRight;
			if (by < m_MapParameters.iInnerTop) by = m_MapParameters.iInnerTop;
			if (by > m_MapParameters.iInnerBottom) by = m_MapParameters.iInnerBottom;
			xx[0] = bx; yy[0] = by;
		}

		// 计算所有拟合函数的加权模拟值
		private double GetALLFunctionsY(double x)
		{
			// Column 6 of each model's parameters acts as an inverse weight, and the weights 1/p6
			// are normalized to sum to 1. Two models with p6 = 1 and 3 give wtotal = 1/(1 + 1/3) =
			// 0.75, so their weights are 0.75 and 0.25.
			double temp;
			double wtotal = 0;
			int i;
			for (i = 0; i < 19; i++)
			{
				if (m_iRegressDrawingList[i] >= 0)
					wtotal = wtotal + 1.0 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
			}
			// With no listed models, wtotal becomes infinite, but the second loop then adds
			// nothing and the result is 0.
			wtotal = 1.0 / wtotal;

			temp = 0;
			for (i = 0; i < 19; i++)
				if (m_iRegressDrawingList[i] >= 0)
					temp = temp + wtotal / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6] * GetFunctionsY(x, m_iRegressDrawingList[i]);

			return temp;
		}

		// 计算拟合函数的理论值
		private double GetFunctionsY(double x, int FunctionsN)
		{
			double temp = 0;
			// Days are scaled by m_fRegDays and shifted by RegressX0 into the coordinate in which
			// the model was fitted.
			x *= m_fRegDays;
			x += RegressX0[FunctionsN];
			// 计算参考路径的Y值
			double cc;
			switch (FunctionsN)			//案例
			{
				case 0 ://线性回归	y = a + bx
					temp = m_fFunctionsParamaters[0, 1] * x + m_fFunctionsParamaters[0, 2];
					break;
				case 1://幂函数1	y = ax^b
					temp = m_fFunctionsParamaters[1, 1] * Math.Pow(x, m_fFunctionsParamaters[1, 2]);
					break;
				case 2://对数函数	y = a/(1 + bx^c)
					temp = m_fFunctionsParamaters[2, 1] / (1 + m_fFunctionsParamaters[2, 2] * Math.Pow(x, m_fFunctionsParamaters[2, 3]));
					break;
				case 3://指数函数	y = a*exp(bx)
					temp = m_fFunctionsParamaters[3, 1] * Math.Exp(x * m_fFunctionsParamaters[3, 2]);
					break;
				case 4://指数倒数函数
					temp = m_fFunctionsParamaters[4, 1] * Math.Exp(m_fFunctionsParamaters[4, 2] / x);
					break;
				case 5://指数对数函数	y = a/(1+b*e^(cx))
					temp = m_fFunctionsParamaters[5, 1] / (1 + m_fFunctionsParamaters[5, 2] * Math.Exp(x * m_fFunctionsParamaters[5, 3]));
					break;
				case 6://平滑过渡函数	y = 1/(a+b*exp(-x))
					temp = 1 / (m_fFunctionsParamaters[6, 1] + m_fFunctionsParamaters[6, 2] * Math.Exp(-x));
					break;
				case 7:								//平滑过渡函数	y = a+b/ln(x)
					temp = m_fFunctionsParamaters[7, 1] + m_fFunctionsParamaters[7, 2] / Math.Log(x);
					break;
				case 8://平滑过渡函数	y = a+b*ln(x)
					temp = m_fFunctionsParamaters[8, 1] + m_fFunctionsParamaters[8, 2] * Math.Log(x);
					break;
				case 9://平滑过渡函数	y = x/(a+b*x)
					cc = m_fFunctionsParamaters[9, 2] + m_fFunctionsParamaters[9, 1] * x;
					// A denominator within 0.00001 of zero yields a fixed 1000 instead of a
					// division.
					if (Math.Abs(cc) < 0.00001) temp = 1000;
					else temp = x / cc;
					break;
				case 10://平滑过渡函数	y = ax/(b+x)
					cc = m_fFunctionsParamaters[10, 2] + x;
					if (Math.Abs(cc) < 0.00001) temp = 1000;
					else temp = m_fFunctionsParamaters[10, 1] * x / cc;
					break;
				case 11://平滑过渡函数	y = ax*exp(bx)
					cc = x * Math.Exp(m_fFunctionsParamaters[11, 2] * x);
					temp = m_fFunctionsParamaters[11, 1] * cc;
					break;
				case 12://弯曲过渡函数	y = a(1-exp(bx))
					temp = m_fFunctionsParamaters[12, 1] * (1 - Math.Exp(x * m_fFunctionsParamaters[12, 2]));
					break;
				case 13://多次多项式回归
					{
						temp = 0;
						// m_fPoly[i] is the coefficient of x^i, from the constant up to degree
						// m_iPolyEcof.
						for (int i = 0; i < m_iPolyEcof + 1; i++) temp += (m_fPoly[i] * Math.Pow(x, i));
						break;
					}
				case 14://Fourier变换回归
					{
						// m_fFourier[0] is the constant term. Harmonic k = i+1 takes its cosine
						// coefficient at index 2i+1 and its sine coefficient at 2i+2, so
						// m_iFourierEcof harmonics use 2*m_iFourierEcof+1 entries.
						temp = m_fFourier[0];
						for (int i = 0; i < m_iFourierEcof; i++)
							temp += (m_fFourier[2 * i + 1] * Math.Cos((i + 1) * x) +
							m_fFourier[2 * i + 2] * Math.Sin((i + 1) * x));
						break;
					}
				default:
					break;
			}

			// The model value is subtracted from RegressY0 and the map's fh0 baseline is removed,
			// so a rising model plots as a falling value. Indices without a case take a model
			// value of 0.
			return RegressY0[FunctionsN] - temp - m_MapParameters.fh0;
		}

		// 计算所有拟合函数的加权模拟值的速率
		private double GetALLFunctionsSpeedY(double x)
		{
			// Uses the same inverse weighting by column 6 as GetALLFunctionsY, applied to the
			// rates from GetFunctionsSpeedY.
			double temp;
			double wtotal = 0;
			int i;
			for (i = 0; i < 19; i++)
			{
				if (m_iRegressDrawingList[i] >= 0) wtotal = wtotal + 1.0 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
			}
			wtotal = 1.0 / wtotal;

			temp = 0;
			for (i = 0; i < 19; i++)
			{
				if (m_iRegressDrawingList[i] >= 0) temp = temp + wtotal / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6] * GetFunctionsSpeedY(x, m_iRegressDrawingList[i]);
			}
			return temp;
		}

	}
}
