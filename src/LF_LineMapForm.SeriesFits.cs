/*
 * Fits regression curves to the settlement points between a chosen start and end time, and draws
 * the loads line and point marks on the map. GetRegressRange picks the point range and sets
 * m_pRegressStartPoint, m_pRegressEndPoint, m_iRegressPointsNo and the per-function offsets
 * RegressX0/RegressY0 that the fits read. Each fit writes one row of m_fFunctionsParamaters: slot
 * 0 is 100 on success and 0 otherwise, slot 6 is the standard error, slot 12 the correlation R and
 * slot 13 an F statistic. The fits build normal equations in the shared m_fNormalA and solve them
 * with JFC. The combined fit reads the rows of the functions listed in m_iRegressDrawingList.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
   public partial class LF_LineMapForm:Form
   {

      //一次一段的回归                 
      private void RegressFunctions12(int FunctionsN)
      {
         // Fits y = a(1 - e^(b(t+O))), where y is measured from the offset and t is the scaled day
         // count. A log-linear start is refined by damped Gauss-Newton steps, and a goes to slot
         // 1, b to slot 2 and O to RegressX0.
         int i;
			int j ;
			int k;
         double x,y;
         double []c=new double[4];
         double []xx=new double[5];

        
         //依据测点数目,计算(偶数)时间和位移
         m_fFunctionsParamaters[FunctionsN,0]=0.0;
         // Three unknowns need at least three points. Slot 0 was just cleared, so an early return
         // leaves the fit marked as failed.
         if(m_iRegressPointsNo<1+2)//x0,y0,m
            return;

         RegressX0[FunctionsN]=0.0;

         // Keeps the offset set by GetRegressRange before the origins are zeroed. It serves as the
         // starting guess for the asymptote a inside the log.
         c[0]=RegressY0[FunctionsN];

         RegressY0[FunctionsN]=0.0;
         double sx=0.0;
         double sy=0.0;
         double sx2=0.0;
         double sxy=0.0;
         double D;

			TSettlementPointData p=m_pRegressStartPoint;
			while(p!=m_pRegressEndPoint.Next)//与p = p ->Next 相比，不用再对p进行异常检查了
			{
				x=(double)(p.ThisData.Days*m_fRegDays+RegressX0[FunctionsN]);
				y=RegressY0[FunctionsN]-(double)(p.ThisData.H);
				// a - y = a·e^(bx), so ln(a - y) is linear in x. With offset 60 and H = -30, this
				// gives ln(30).
				y=Math.Log(c[0]-y);
				sx+=x;
				sy+=y;
				sx2+=x*x;
				sxy+=x*y;
				p=p.Next;
			}
         // Determinant of the 2x2 straight-line least-squares system. It is zero when every point
         // has the same x.
         D=m_iRegressPointsNo*sx2-sx*sx;
         if(Math.Abs(D)<0.000001)
            return;
         x=(sx2*sy-sx*sxy)/D;
         y=(m_iRegressPointsNo*sxy-sx*sy)/D;
         // The intercept is ln a, so exponentiating it gives the start value of a. The slope gives
         // b, and O starts at 0.
         c[0]=Math.Exp(x);
         c[1]=y;
         c[2]=0.0;

         //迭代运算
         for(i=0;i<1500+1;i++)
         {
            // JFC is 1-based. Rows and columns 1..3 hold the three unknowns, column 4 is the
            // right-hand side, and index 0 is unused.
            for(j=0;j<7;j++)
               for(k=0;k<7;k++)
                  m_fNormalA[j,k]=0.0;
				p=m_pRegressStartPoint;
				while(p!=m_pRegressEndPoint.Next)//与p = p ->Next 相比，不用再对p进行异常检查了
				{
               x=(double)(p.ThisData.Days*m_fRegDays+c[2]);
					y=RegressY0[FunctionsN]-(double)(p.ThisData.H);
					// Abandons the fit when the exponent passed to Math.Exp exceeds 713 in
					// magnitude.
					if(Math.Abs(c[1]*x) > 713)
						return;
					else  //对回归函数的异常进行捕获
					{
						try
						{
							D = Math.Exp(c[1]*x);
							// xx[1..3] are the partial derivatives of the model by a, b and O. D
							// then becomes the residual at the current parameters.
							xx [1] = 1 - D;
							xx [2] = -c [0]*D*x;
							xx [3] = -c [0]*c [1]*D;
							D = y-c [0]*(1-D);
							for(j=1;j<4;j++)
							{
								m_fNormalA [j,4] = m_fNormalA [j,4] + xx [j]*D; //这是点乘的结果sum，也属于属于法方程组右边向量
								for(k=1;k<4;k++)
								{
									m_fNormalA [j,k] = m_fNormalA [j,k] + xx [j]*xx [k];//把求得的n个法线方程组存储进矩阵N即m_fNormalA点乘的1个法线方程组
								}
							}
						}
						catch(Exception)
						{
							return;
						} 
					}
					p=p.Next;
				}
				//迭代修正
				m_fNormalA [1,1]=m_fNormalA [1,1]+0.0001;
				m_fNormalA [2,2]=m_fNormalA [2,2]+0.1;
				m_fNormalA [3,3]=m_fNormalA [3,3]+0.1;
				// A singular system ends the fit with slot 0 still 0.
				if(JFC(m_fNormalA,3))
                  return;
				// JFC leaves the corrections in column 4, and each one is added to its parameter.
				c [0]=c [0]+ m_fNormalA [1,4];
				c [1]=c [1]+ m_fNormalA [2,4];
				c [2]=c [2]+ m_fNormalA [3,4];
            //判断收敛情况
				if((Math.Abs(m_fNormalA [1,4])<0.0001)&&(Math.Abs(m_fNormalA [2,4])<0.001)&&
					(Math.Abs(m_fNormalA [3,4])<0.001))
				{
					break ;
				}
			}
         // i reaches 1501 only when all iterations ran without meeting the convergence test, and
         // that counts as failure.
         if(i>1500)
            return;
			m_fFunctionsParamaters[FunctionsN,1]=c [0];//对应a
			m_fFunctionsParamaters[FunctionsN,2]=c [1];//对应b
			RegressX0[FunctionsN]=c [2];//对应O
         // RegressY0 is now 0, so the mean and the residuals below use y = -H.
         CalculatMeanY(FunctionsN);

         sx=0.0;
         sy=0.0;
			p=m_pRegressStartPoint;
			while(p!=m_pRegressEndPoint.Next)//与p = p ->Next 相比，不用再对p进行异常检查了
			{
				x=(double)(p.ThisData.Days*m_fRegDays+RegressX0[FunctionsN]);
				y=RegressY0[FunctionsN]-(double)(p.ThisData.H);
				D = Math.Exp(c[1]*x);
				// x is reused as the residual. sx sums squared residuals and sy sums squared
				// deviations from the mean.
				x=y-c [0]*(1-D);
				sx=sx+x*x;
				sy=sy+(y-m_fMeanY[FunctionsN])*(y-m_fMeanY[FunctionsN]);
				p=p.Next;
			}
         // Three fitted parameters leave n-3 degrees of freedom. With three points, 99.99 is
         // stored instead.
         if(m_iRegressPointsNo-3>0)
         {
            D=Math.Sqrt(sx/(m_iRegressPointsNo-3));
            m_fFunctionsParamaters[FunctionsN,6]=D;
            // Parameter errors scale the standard error by the diagonal entries left in m_fNormalA
            // by the last JFC call.
            m_fFunctionsParamaters[FunctionsN,7]=D*Math.Sqrt(Math.Abs(m_fNormalA[1,1]));
            m_fFunctionsParamaters[FunctionsN,8]=D*Math.Sqrt(Math.Abs(m_fNormalA[2,2]));
         }
         else
         {
            m_fFunctionsParamaters[FunctionsN,6]=99.99;
            m_fFunctionsParamaters[FunctionsN,7]=99.99;
            m_fFunctionsParamaters[FunctionsN,8]=99.99;
         }

         // R = sqrt(1 - SSE/SST). For example, sx = 2 and sy = 10 give sqrt(0.8) ≈ 0.894. A zero
         // residual sum gives R = 1.
         if(sx<0.00001)
            m_fFunctionsParamaters[FunctionsN,12]=1.0;
         else
         {
            if(sy<0.00001)
               m_fFunctionsParamaters[FunctionsN,12]=0.0;
            else
            {
               D=1.0-sx/sy;
               if(D>0.0)
                  m_fFunctionsParamaters[FunctionsN,12]=Math.Sqrt(1.0-sx/sy);
               else
                  m_fFunctionsParamaters[FunctionsN,12]=0.0;
            }
         }
         // A correlation below 0.618 rejects the fit.
         if(m_fFunctionsParamaters[FunctionsN,12]<0.618)
            return;

         m_fFunctionsParamaters[FunctionsN,0]=100.0;

         // F = R²(n-3)/(1-R²). For R² = 0.8 and n = 10, that is 0.8·7/0.2 = 28.
         sx=m_fFunctionsParamaters[FunctionsN,12]*m_fFunctionsParamaters[FunctionsN,12];
         if(Math.Abs(1.0-sx)>0.00001)
            m_fFunctionsParamaters[FunctionsN,13]=sx*(m_iRegressPointsNo-3)/(1.0-sx);
         else
            m_fFunctionsParamaters[FunctionsN,13]=0.0;
      }
      
      //多项式回归
      private void RegressFunctions13(int FunctionsN)
      {
         // Fits polynomials of rising degree k and keeps the degree with the highest R. The
         // coefficients go to m_fPoly, the degree to m_iPolyEcof and the coefficient errors to
         // m_fPolym.
         int i;
			int j;
			int k;
         int iter;
         double x,y;
         double []c=new double[16];
         double []xx=new double[16];

         double sx=0.0;
         double sy=0.0;
         double sx2=0.0;
         double sxy=0.0;
         double D;

         //依据测点数目,计算(偶数)时间和位移
         m_fFunctionsParamaters[FunctionsN,0]=0.0;
         if(m_iRegressPointsNo<1+2)//x0,y0,m
            return;
         // With these origins, x = scaled days + 1 and y = -H.
         RegressX0[FunctionsN]=1.0;
         RegressY0[FunctionsN]=0.0;
         for(i=0;i<15+1;i++)
             c[i]=0.0;

				TSettlementPointData p=m_pRegressStartPoint;
				while(p!=m_pRegressEndPoint.Next)//与p = p ->Next 相比，不用再对p进行异常检查了
				{
					x=(double)(p.ThisData.Days*m_fRegDays+RegressX0[FunctionsN]);
					y=RegressY0[FunctionsN]-(double)(p.ThisData.H);
					sx+=x;
					sy+=y;
					sx2+=x*x;
					sxy+=x*y;
					p=p.Next;
				}
         D=m_iRegressPointsNo*sx2-sx*sx;
         if(Math.Abs(D)<0.000001)
            return;
         x=(sx2*sy-sx*sxy)/D;
         y=(m_iRegressPointsNo*sxy-sx*sy)/D;
         // A straight-line least-squares fit gives the starting c0 + c1·x.
         c[0]=x;
         c[1]=y;
         // Starting below any possible R (0..1) guarantees that the first degree tried is
         // recorded.
         m_fFunctionsParamaters[FunctionsN, 12]=-1.0;

         CalculatMeanY(FunctionsN);
    
         // Degrees 1..ecof-1 are tried. For example, 5 points give degrees 1..4, and 20 points
         // give degrees 1..7.
         int ecof=m_iRegressPointsNo;
         if(ecof>8)
            ecof=8;
        
         for(k=1;k<ecof;k++)
         {
            // The model is linear in c, so each pass solves for a correction to the current
            // coefficients. At most five passes are made.
            for(iter=0;iter<5;iter++)
            {
               for(i=0;i<15;i++)
                  for(j=0;j<15;j++)
                     m_fNormalA[i,j]=0.0;

               sx=0.0;
					sy=0.0;
               p=m_pRegressStartPoint;
					while(p!=m_pRegressEndPoint.Next)//与p = p ->Next 相比，不用再对p进行异常检查了
						{
							x=(double)(p.ThisData.Days*m_fRegDays+RegressX0[FunctionsN]);
							y=RegressY0[FunctionsN]-(double)(p.ThisData.H);
							for(i=0;i<k+1;i++)
							{
								// xx[1..k+1] hold x^0..x^k, 1-based to match JFC.
								xx[i+1] = (double)Math.Pow(x,(double)i);
							}
							D=0.0;
                        for(i=0;i<k+1;i++)
                           D=D+c[i]*(double) Math.Pow(x,(double)i);
							D=y-D;
							// sx and sy are measured with the coefficients in force before this
							// pass's correction.
							sx+=D*D;
							sy += (y-m_fMeanY[FunctionsN])*(y-m_fMeanY[FunctionsN]);
                     //更新法线方程
							for(i=1;i<k+2;i++)
							{
								m_fNormalA[i,k+2] = m_fNormalA[i,k+2] + xx[i]*D;
								for(j=1;j<k+2;j++)
								{
									m_fNormalA[i,j] = m_fNormalA[i,j] + xx[i]*xx[j];
								}
							}
							p=p.Next;
						}
                  // A singular system ends the passes for this degree, and the current c is kept.
                  if(JFC(m_fNormalA,k+1))
                     break;

                  for(i=0;i<k+1;i++)
                     c[i]=c[i]+m_fNormalA[i+1,k+2];

                  // The passes stop once every correction is at most 1e-5.
                  j=0;
                  for(i=0;i<k+1;i++)
                     if(Math.Abs(m_fNormalA[i+1,k+2])>0.00001)
                     {
                        j=1;
                        break;
                     }
                  if(j==0)
                     break;
            }
            // A negligible top coefficient ends the degree search before this degree's R is
            // compared.
            if(Math.Abs(c[k])<0.0001)
               break;

            if(sx<0.00001)
               y=1.0;
            else
            {
               if(sy<0.00001)
                  y=0.0;
               else
               {
                  D=1.0-sx/sy;
                  if(D>0.0)
                     y=Math.Sqrt(1.0-sx/sy);
                  else
                     y=0.0;
               }
            }
			
				// Only a strict improvement in R replaces the stored coefficients, degree and
				// statistics.
				if(y>m_fFunctionsParamaters[FunctionsN,12])
				{
					for(j=0;j<15;j++)
						m_fPoly [j]=c [j];
					m_iPolyEcof=k;
					m_fFunctionsParamaters[FunctionsN,12]=y;
					// This value is overwritten below whenever the final R passes the threshold.
					if(Math.Abs(1-y)>0.00001)
						m_fFunctionsParamaters[FunctionsN,13]=y*(m_iRegressPointsNo-2)/(1-y);
					else
						m_fFunctionsParamaters[FunctionsN,13]=0.0;
					m_fFunctionsParamaters[FunctionsN,0]=100.0;
					if(m_iRegressPointsNo-(k+1)>0)
					{
						// The standard error uses n-(k+1) degrees of freedom. Each m_fPolym entry
						// scales it by a diagonal entry of the solved matrix.
						D=Math.Sqrt(sx/(m_iRegressPointsNo-(k+1)));
						m_fFunctionsParamaters[FunctionsN,6]=D;
						for(j=0; j< 14; j++)
						{
							m_fPolym [j]=D*Math.Sqrt(Math.Abs(m_fNormalA [j+1,j+1]));
						}
					}
					else
						m_fFunctionsParamaters[FunctionsN,6]=99.99;
				}
			}
			// A best R below 0.618 rejects the fit and clears slot 0.
			if(m_fFunctionsParamaters[FunctionsN,12]<0.618)
			{
				m_fFunctionsParamaters[FunctionsN,0]=0;
				return ;
			}

			m_fFunctionsParamaters[FunctionsN,0]=100;
			// The degrees of freedom here use the chosen degree: n - m_iPolyEcof - 1.
			sx = m_fFunctionsParamaters [FunctionsN,12] * m_fFunctionsParamaters [FunctionsN,12];
			if(Math.Abs(1 - sx) > 0.00001)
				m_fFunctionsParamaters [FunctionsN, 13] = sx * (m_iRegressPointsNo - m_iPolyEcof - 1) / (1 - sx);
			else
				m_fFunctionsParamaters[FunctionsN,13]=0;
		}

		//傅立叶项回归
		private void RegressFunctions14(int FunctionsN)
		{
			// Fits a Fourier series in x, adding harmonics while R keeps improving. The
			// coefficients go to m_fFourier, the harmonic count to m_iFourierEcof and the errors
			// to m_fFourierm.
			int i,j,k;
			int maxK,iter;
			double x,y;
			double []c=new double[16];
			double []xx=new double[16];
			double sx=0;
			double sy=0;
			double D;


			//依据测点数目,计算(偶数)时间和位移
			m_fFunctionsParamaters[FunctionsN,0]=0;
			if(m_iRegressPointsNo<1+2)//x0,y0,m
				return ;
			for(i=0;i<15+1;i++)
				c[i]=0;
			double sum1=0,sum2=0,sum3=0;
			TSettlementPointData p=m_pRegressStartPoint;
			while(p!=m_pRegressEndPoint.Next)//与p = p ->Next 相比，不用再对p进行异常检查了
			{
				// x is used directly as an angle in radians.
				x=(double)(p.ThisData.Days*m_fRegDays+RegressX0[FunctionsN]);
				y=RegressY0[FunctionsN]-(double)(p.ThisData.H);
				sum1+=y;
				sum2+=y*Math.Cos(x);
				sum3+=y*Math.Sin(x);
				p=p.Next;
			}
			// The starting constant, cosine and sine terms come from the discrete projection sums:
			// the mean and 2/n·Σy·cos and 2/n·Σy·sin.
			c[0]=sum1/m_iRegressPointsNo;
			c[1]=2*sum2/m_iRegressPointsNo;
			c[2]=2*sum3/m_iRegressPointsNo;
			m_fFunctionsParamaters[FunctionsN,12]=-1;

            CalculatMeanY(FunctionsN);

			// Harmonics 1..maxK-1 are tried. For example, 9 points give maxK 4 and k = 1..3, while
			// 3 points give maxK 1, so no harmonic is tried and the fit fails.
			maxK=(int)(m_iRegressPointsNo/2);
			if(maxK>6)
				maxK=6;
			for(k=1;k<maxK;k++)
			{
				for(iter=0;iter<5;iter++)
				{
					for(i=0;i<15;i++)
						for(j=0;j<15;j++)
							m_fNormalA[i,j]=0;
					sx=0;
					sy=0;
					p=m_pRegressStartPoint;
					while(p!=m_pRegressEndPoint.Next)//与p = p ->Next 相比，不用再对p进行异常检查了
					{
						x=(double)(p.ThisData.Days*m_fRegDays+RegressX0[FunctionsN]);
						y=RegressY0[FunctionsN]-(double)(p.ThisData.H);
						// The basis is xx[1] = 1, then cos((i+1)x) at xx[2i+2] and sin((i+1)x) at
						// xx[2i+3], for 2k+1 unknowns.
						xx[1]=(double)1.0;
						for(i=0;i<k;i++)
						{
							xx[2*i+2]=(double)Math.Cos((double)(i+1)*x);
							xx[2*i+3]=(double)Math.Sin((double)(i+1)*x);
						}
						// c is 0-based: c[0] is the constant, c[2i+1] the cosine and c[2i+2] the
						// sine of harmonic i+1. Each sits one index below its xx column.
						D=c[0];
						for(i=0;i<k;i++)
							D=D+c[2*i+1]*Math.Cos((double)(i+1)*x)+c[2*i+2]*Math.Sin((double)(i+1)*x);
						D=y-D;
						sx+=D*D;
						sy+=(y-m_fMeanY[FunctionsN])*(y-m_fMeanY[FunctionsN]);
						for(i=1;i<2*k+2;i++)
						{
							m_fNormalA[i,2*k+2]=m_fNormalA[i,2*k+2]+xx[i]*D;
							for(j=1;j<2*k+2;j++)
							{
								m_fNormalA[i,j]=m_fNormalA[i,j]+xx[i]*xx[j];
							}
						}
						p=p.Next;
					}
					// JFC solves for 2k+1 unknowns, with the right-hand side in column 2k+2.
					if(JFC(m_fNormalA,2*k+1))
						break;
					for(i=0;i<2*k+1;i++)
					{
						c[i]=c[i]+m_fNormalA[i+1,2*k+2];
					}
					j=0;
					for(i=0;i<2*k+1;i++)
						if(Math.Abs(m_fNormalA[i+1,2*k+2])>0.00001)
						{
							j=1;
							break;
						}
					if(j==0)
						break;
				}
				if(sx<0.00001)
					y=1;
				else
				{
					if(sy<0.00001)
						y=0;
					else
					{
						D=1-sx/sy;
						if(D>0)
							y=(double)Math.Sqrt(1-sx/sy);
						else
							y=0.0;
					}
				}
				// Unlike the polynomial fit, the first harmonic count that fails to raise R ends
				// the search.
				if(y>m_fFunctionsParamaters[FunctionsN,12])
				{
					for(j=0;j<15;j++)
						m_fFourier[j]=c[j];
					m_iFourierEcof=k;
					m_fFunctionsParamaters[FunctionsN,12]=y;
					m_fFunctionsParamaters[FunctionsN,0]=100.0;
					// The degrees of freedom are n minus the 2k+1 coefficients. With too few
					// points, 99.99 is stored.
					if(m_iRegressPointsNo-(2*k+1)>0)
					{
						D=Math.Sqrt(sx/(m_iRegressPointsNo-(2*k+1)));
						m_fFunctionsParamaters[FunctionsN,6]=D;
						for(j=0;j<14;j++)
						{
							m_fFourierm[j]=D*(double)Math.Sqrt(Math.Abs(m_fNormalA[j+1,j+1]));
						}
					}
					else
						m_fFunctionsParamaters[FunctionsN,6]=99.99;
				}
				else
					break;
			}
			if(m_fFunctionsParamaters[FunctionsN,12]<0.618)
			{
				m_fFunctionsParamaters[FunctionsN,0]=0;
				return ;
			}
			// Unlike the other fits, the F statistic here uses n-2 regardless of the harmonic
			// count.
			m_fFunctionsParamaters [FunctionsN,0] = 100;
			sx = m_fFunctionsParamaters [FunctionsN,12] * m_fFunctionsParamaters [FunctionsN,12];
			if(Math.Abs(1 - sx) > 0.00001)
				m_fFunctionsParamaters [FunctionsN,13] = sx * (m_iRegressPointsNo - 2) / (1 - sx);
			else
				m_fFunctionsParamaters[FunctionsN,13]=0;
		}

		//组合回归
		private void RegressFunctions19(int FunctionsN)
		{
			// Combines the functions listed in m_iRegressDrawingList by weighting each with the
			// reciprocal of its standard error. The result goes to this function's own row.
			m_fFunctionsParamaters[FunctionsN,0]=0;
			//依据最小二乘综合回归
			int i;
			double n=0;
			// Counts the selected functions among the first 19 list entries. Entry 19 is the
			// combined function itself.
			for(i=0;i<19;i++)
				if(m_iRegressDrawingList[i]>=0){
					n++;
				}
			if(n<0.5)
			{
				m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19]=false;
				return ;
			}

            // allw = 1/Σ(1/s_i). For s = 1 and s = 3, that is 1/(4/3) = 0.75, so the weights
            // allw/s_i are 0.75 and 0.25 and sum to 1.
            double allw=0;
            for(i=0;i<19;i++)
                if(m_iRegressDrawingList[i]>=0)
                {
                    allw+=1/m_fFunctionsParamaters[m_iRegressDrawingList[i],6];//对应权值w点乘的回归函数参数
                }
            allw=1/allw;

            m_fFunctionsParamaters[FunctionsN,6]=0;
            m_fFunctionsParamaters[FunctionsN,12]=0;
            for(i=0;i<19;i++)
                if(m_iRegressDrawingList[i]>=0)
                 {
                    // Slot 6 ends as the count times allw, which is 1.5 in the example above. Slot
                    // 12 is the weighted mean of the listed R values.
                    m_fFunctionsParamaters[FunctionsN,6]=m_fFunctionsParamaters[FunctionsN,6]+allw;
                    m_fFunctionsParamaters[FunctionsN,12]=m_fFunctionsParamaters[FunctionsN,12]+allw/m_fFunctionsParamaters[m_iRegressDrawingList[i],6]* m_fFunctionsParamaters[m_iRegressDrawingList[i],12];
                 }
            m_fFunctionsParamaters[FunctionsN,13]=0;
            m_fFunctionsParamaters[FunctionsN,0]=100;
		}

      //求回归点位移的平均值
      private void CalculatMeanY(int FunctionsN)
      {
			// Mean of RegressY0 - H over the regression range, using the current offset. It
			// divides by m_iRegressPointsNo, so that count must already be set.
			m_fMeanY[FunctionsN]=0;
			TSettlementPointData p=m_pRegressStartPoint;
			while(p!=m_pRegressEndPoint.Next)//与p = p ->Next 相比，不用再对p进行异常检查了
			{
				m_fMeanY[FunctionsN]=m_fMeanY[FunctionsN]+RegressY0[FunctionsN]-(double)(p.ThisData.H);
				p=p.Next;
			}
			m_fMeanY[FunctionsN]=m_fMeanY[FunctionsN]/m_iRegressPointsNo;
      }

		//解法方程组，方程组奇异时返回true
		private bool JFC(double[,] AA,int N)
		{
			// Gaussian elimination with partial pivoting on the 1-based N×N system in rows 1..N,
			// with the right-hand side in column N+1. It returns true when a pivot is below 1e-7
			// in magnitude. Otherwise the solution is left in column N+1, rows 1..N.
			int i=1;
			int j,k;
			double y;
			for(i=1;i<N;i++)
			{
				k=i;
				// Selects the row with the largest entry in column i and swaps it up to limit
				// rounding error.
				for(j=i+1;j<N+1;j++)
					if(Math.Abs(AA[j,i])>Math.Abs(AA[k,i]))
						k=j;
				if(k!=i)
				{
					for(j=i;j<N+2;j++)
					{
						y=AA[i,j];
						AA[i,j]=AA[k,j];
						AA[k,j]=y;
					}
				}
				y=AA[i,i];
				if(Math.Abs(y) < 0.0000001)
					return true;
				// Normalises the pivot row so that the diagonal entry becomes 1.
				for(j=i;j<N+2;j++)
					AA[i,j]=AA[i,j]/y;
				// Clears column i below the pivot, updating through the right-hand side column.
				for(j=i+1;j<N+1;j++)
				{
					y=AA[j,i];
					for(k=i;k<N+2;k++)
						AA[j,k]=AA[j,k]-y*AA[i,k];
				}
			}
			// The last row has no pivot search, so it is checked separately before solving.
			if(Math.Abs(AA[N,N]) < 0.0000001)
				return true;
			else
			{
				AA [N,N+1]=AA [N,N+1]/AA [N,N];
				AA [N,N]=1;
				// Back substitution updates only the right-hand side column. The upper-triangle
				// entries stay in the matrix.
				for(i=N;i>1;i--)
				{
					for(j=i-1;j>0;j--)
					{
						y=AA [j,i];
						AA [j,N+1]=AA [j,N+1]-y*AA [i,N+1];
					}
				}
				return false;
			}
		}

		//设置回归变量
		private bool GetRegressRange()
		{
			// Works out the start and end time indices, finds their points, and sets the point
			// count, the H extremes and the offsets. It returns false when the range is invalid or
			// unchanged, so no refit is needed.
			double axmax,axmin;
			int i,j;
         int start;
         if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData)
             start = m_MapParameters.iStartHTimes;
			else
             start = m_MapParameters.LineMapCfg.ThisCfg.m_iRegressFrom;
			// A start outside [iStartHTimes, TimesN-2] falls back to the first time index, which
			// leaves room for at least one later time.
			if( start<m_MapParameters.iStartHTimes || start>m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 2)
				start = m_MapParameters.iStartHTimes;

			int end_num;           //finish

			//找参数提取值的对应日期
			j = m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1;

			// Walks to the last point and looks up the time record whose timestamp matches it.
			// That record's TimesN becomes the latest allowed end.
			TSettlementPointData p=m_pPointData.Next;
			while(p.Next!=null)
				p=p.Next;
			TTimesDate t=m_cCurrentBuilding.BuildingTimesDate.Next;
			while(t!=null)
			{
				if(m_pFun.TwoDoublesCmp(p.ThisData.ymdhm, t.ThisTD.ymdhm, 0.5) == 0)
				{
					j=(int)t.ThisTD.TimesN;
					break;
				}
				t=t.Next;
			}

			if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData)
				end_num = j;
			else
             end_num = m_MapParameters.LineMapCfg.ThisCfg.m_iRegressTo;
			// An end at or before the start, or beyond the last measured time, is replaced by that
			// last time.
			if( end_num < start+1 || end_num > j)
				end_num = (int)j;
			if(start > end_num-1)
				return false;
			// An unchanged range returns false so that the stored fits are kept.
			if(start == m_iRegressStart && end_num == m_iRegressEnd)
				return false;
			m_iRegressStart =(int)start;
			m_iRegressEnd = (int)end_num;

			comboBox1.Items.Clear();
			// Clears the drawing list and every function's success flag before the new range is
			// fitted.
			for(i=0;i<20;i++)
			{
				m_iRegressDrawingList[i]=-1;
				m_fFunctionsParamaters[i,0]=0;
			}
         RegressFa(1,10,0.01);
			m_iRegressPointsNo=0;
			m_pRegressStartPoint=null;
			m_pRegressEndPoint=null;
			m_pRegressStartPoint=GetRegressPoint(0);
			m_pRegressEndPoint=GetRegressPoint(1);
			// The range needs two distinct points.
			if(m_pRegressStartPoint==null||m_pRegressEndPoint==null||m_pRegressEndPoint==m_pRegressStartPoint)
				return false;
			// The ±99999 sentinels are replaced by the first point's H.
			m_fMaxRegressH=-99999;
			m_fMinRegressH=99999;
			m_iRegressPointsNo = 0;
			p=m_pRegressStartPoint;
			while(p!=m_pRegressEndPoint.Next)
			{
				m_iRegressPointsNo++;
				if(p.ThisData.H>m_fMaxRegressH)
					m_fMaxRegressH=p.ThisData.H;
				if(p.ThisData.H<m_fMinRegressH)
					m_fMinRegressH=p.ThisData.H;
				p=p.Next;
			}
			if(m_iRegressPointsNo<1)
				return false;
			// The x offset is one fifth of the scaled day span, or 1 when the span is almost zero.
			axmax=(m_pRegressEndPoint.ThisData.Days*m_fRegDays-m_pRegressStartPoint.ThisData.Days*m_fRegDays)/5;
			if(axmax<0.00001)
				axmax=1;
			// The y offset is twice the larger magnitude of the H extremes. For example, max H -12
			// and min H -30 give 24, which |-30| > 24 then raises to 60.
			axmin=Math.Abs(m_fMaxRegressH)*2;
			if(Math.Abs(axmin)<0.00001)
				axmin=axmax;
			if(Math.Abs(m_fMinRegressH)>axmin)
				axmin=Math.Abs(m_fMinRegressH)*2;
			for(i=0;i<20;i++)
			{
				RegressX0[i]=axmax;
				RegressY0[i]=axmin;
			}
			// Function 19, the combined fit, uses zero offsets.
			RegressX0[19]=0;
			RegressY0[19]=0.0;

			return true;
		}
		
		//获取符合条件的回归点
		private TSettlementPointData GetRegressPoint(int StartOrEnd)
		{
			int n;
			double mm,m;
         
			TSettlementPointData p,q;
			// StartOrEnd 0 looks up m_iRegressStart, and any other value looks up m_iRegressEnd.
			// It returns null when no time record has that index.
			n = m_iRegressStart;
			if(StartOrEnd != 0)
				n = m_iRegressEnd;
			TTimesDate t = m_cCurrentBuilding.BuildingTimesDate.Next;
			while(t!=null)
			{
				if(n == t.ThisTD.TimesN)
				{
					break;
				}
				t=t.Next;
			}
			if(t==null)
				return null;
			m = t.ThisTD.ymdhm;

			// Scans from the first point after the header node. An exact timestamp match returns
			// that point.
			p=m_pPointData.Next;
			q=p;
			while(p!=null)
			{
				mm = p.ThisData.ymdhm;
				if(m_pFun.TwoDoublesCmp(mm, m, 0.5) == 0)
					return p;

				// When the first point later than the target is reached: for the end, the previous
				// point q is returned; for the start, the later point p is kept.
				if(m_pFun.TwoDoublesCmp(mm, m, 0.5) > 0)
				{
					if(StartOrEnd!=0)
						p=q;
					// The time record matching q's timestamp sets the stored start or end index.
					// Without such a record, the method returns null.
					mm = q.ThisData.ymdhm;
					t=m_cCurrentBuilding.BuildingTimesDate.Next;
					while(t!=null)
					{
						m=t.ThisTD.ymdhm;
						if(m_pFun.TwoDoublesCmp(mm,m, 0.5) == 0)
						{
							break;
						}
						t=t.Next;
					}
					if(t!=null)
					{
						if(StartOrEnd == 0)
							m_iRegressStart = (int)t.ThisTD.TimesN;
						else
							m_iRegressEnd = (int)t.ThisTD.TimesN;
						return p;
					}
					return null;
				}
				q=p;
				p=p.Next;
			}
			// When no point reaches the target time, the last point is returned.
			return q;
		}

		//计算显著性水平参数
		private double RegressFa(int m, int n, double alf)
		{
			// Finds the F critical value for m and n degrees of freedom at level alf. It
			// integrates the F density with step 0.0005 from near zero until the cumulative area
			// reaches 1-alf.
			double a,b,c,d;
			double fa,fb,fc;
			double dff, dfb, scope, tmp;

         a=m;
         b=n;
         c=0.0005;

         tmp=1-alf;
         fa=RegressFKM((double)(a+b)/2);
         fb=RegressFKM((double)(a/2));
         fc=RegressFKM((double)(b/2));
         // The constant factor of the F density: Γ((m+n)/2)·m^(m/2)·n^(n/2)/(Γ(m/2)Γ(n/2)).
         dff=fa*Math.Pow((double)a,(double)(a/2))*Math.Pow(b,(double)(b/2))/(fb*fc);
         d=1e-10;
         scope=1e-8;
         while(scope<tmp)
         {
            // The variable part d^((m-2)/2)·(n+m·d)^(-(m+n)/2), summed as rectangles of width c.
            dfb=Math.Pow((double)d,(double)((a-2) / 2)) * Math.Pow((double)b+a*d,-(double)(a+b)/2);
            scope=scope+dff*dfb*c;
            d=d+c;
         }

			return d;
		}
		private double RegressFKM(double m)
		{
			// Gamma function for integer and half-integer arguments only.
			double a;
			double b;
			if(Math.Abs(m-0.5) < 0.01)
			{
				a = (double)Math.Sqrt(3.14159265358979);
				return a;
			}
			else
			{
				a=m;
				b=1;
				// Uses Γ(m) = (m-1)Γ(m-1). For m = 3, the loop gives 2·1 = 2. For m = 2.5, it
				// gives 1.5·0.5·√π.
				while(a-1>0.4)
				{
					a=a-1;
					b=b*a;
				}
				if(Math.Abs(a-0.5)<0.01)
				{
					b=b*(double)Math.Sqrt(3.14159265358979);
					return b;
				}
				else
					return b;
			}
		}

      //绘制回归曲线
      private void DrawingLoadsLineInSettlementMap(bool ToCanvas)
      {
			// Draws the loads as a line on the settlement map, using H to carry the loads. It then
			// labels the values at the right edge, on screen or to DXF.
			int i;
			double axmax,axmin,x=0,x0,k,m;
			// Loads-only mode negates the loads, so k = -1.
			if(m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
				k=-1;
			else
				k=1;

			double dd,x00;
			TSettlementPointData t;

         //重建数据链表
			TSettlementPointData p0;
			// Builds a separate list whose H holds k·Loads, so the shared line drawer plots loads
			// while m_pPointData stays unchanged.
			p0 = new TSettlementPointData();
			TSettlementPointData currentPointData = p0;
			currentPointData.ThisData.Year = m_pPointData.ThisData.Year;
			currentPointData.ThisData.Month = m_pPointData.ThisData.Month;
			currentPointData.ThisData.Day = m_pPointData.ThisData.Day;
			currentPointData.ThisData.cHour = m_pPointData.ThisData.cHour;
			currentPointData.ThisData.cMinute = m_pPointData.ThisData.cMinute;
			currentPointData.ThisData.ymdhm = m_pPointData.ThisData.ymdhm;
			currentPointData.ThisData.Days = m_pPointData.ThisData.Days;
			currentPointData.Next = null;
			t=m_pPointData.Next;
			while(t!=null)
			{

            TSettlementPointData p1 = new TSettlementPointData();
				currentPointData.Next = p1;
				currentPointData = p1;
				currentPointData.Next = null;
				currentPointData.ThisData.Year = t.ThisData.Year;
				currentPointData.ThisData.Month = t.ThisData.Month;
				currentPointData.ThisData.Day = t.ThisData.Day;
				currentPointData.ThisData.cHour = t.ThisData.cHour;
				currentPointData.ThisData.cMinute = t.ThisData.cMinute;
				currentPointData.ThisData.Days = t.ThisData.Days;
				currentPointData.ThisData.ymdhm = t.ThisData.ymdhm;
				currentPointData.ThisData.H = k*t.ThisData.Loads; //绘制荷载数时，把荷载数赋给H
				currentPointData.ThisData.Loads = k*t.ThisData.Loads;
				t=t.Next;
			}
			// A false result abandons the drawing.
			if(!m_pFun.GetTheStartH0(p0,m_MapParameters))
				return;
			x0=m_MapParameters.fh0;
			// axmax holds the from-day and axmin the to-day, as bounds of the displayed period.
			axmax=m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
			axmin=m_pFun.GetymdhmDouble(m_MapParameters.iToDay);
			m=-100;
			t=p0.Next;
			while(t!=null)
			{
				// Within the period, m takes the first point's Loads, with -100 marking it unset,
				// and x takes the last point's H.
				if((m_pFun.TwoDoublesCmp(t.ThisData.ymdhm,axmax, 0.5) >= 0)&&
						(m_pFun.TwoDoublesCmp(t.ThisData.ymdhm,axmin, 0.5) <= 0))
				{
					if(m==-100)
						m=t.ThisData.Loads;
					x=t.ThisData.H;
				}
				t=t.Next;
			}
			// With a zero T range, only the labels are produced and no line is drawn.
			if(Math.Abs(m_MapParameters.iMaxT-m_MapParameters.iMinT) < 0.001)
			{
				m=m_MapParameters.iMinT;
			}
			else
			{
				// The H scale and minimum are saved, temporarily replaced so the loads plot on the
				// T scale, and restored after drawing.
				dd=m_MapParameters.fDrawingScaleH;
				x00=m_MapParameters.iMinH;
				if( m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
					m_MapParameters.iMinH=-m_MapParameters.iMinT-x0;
				else
					m_MapParameters.iMinH=m-x0;

				m_MapParameters.fDrawingScaleH=m_MapParameters.fDrawingScaleT;
				m_pFun.DrawingSettlementPointDataLines(ToCanvas,0,m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType,m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor ,p0,m_MapParameters);
				if (! m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
				{
					m_pFun.m_font=new Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName),m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
					m_pFun.m_pen.Color=Color.Black;
					m_pFun.m_pen.Width=1;

               string buf =m_pFun.MyFloatToStr00((double)(k*x), 1.0,m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot).ToString();

					// Places the label for the last value at its plotted height, centred on the
					// font height.
					i=(int)(m_MapParameters.iInnerTop+(x-m)*m_MapParameters.fDrawingScaleH-m_MapParameters.iNoteFontHeight/2);

					if( ToCanvas==true)
						m_pFun.TextOutA(m_MapParameters.Canvas,m_MapParameters.iInnerRight+3,i, buf);
					else
						m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight+3,m_MapParameters.iHeight-i, (short)8, buf);
				}
				m_MapParameters.fDrawingScaleH=dd;
				m_MapParameters.iMinH=x00;
				// Recomputes the start H on the settlement list after the loads list was used.
				m_pFun.GetTheStartH0(m_pPointData,m_MapParameters);
			}
			if (! m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
			{
				// Labels the first loads value at the top of the plot area and the caption under
				// the bottom edge.
				String buf =m_pFun.MyFloatToStr00((double)(k*m), 1.0,m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
				
				i=m_MapParameters.iInnerTop;
				if( ToCanvas==true)
					m_pFun.TextOutA(m_MapParameters.Canvas,m_MapParameters.iInnerRight+3,i, buf);
				else
					m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight+3,m_MapParameters.iHeight-i, (short)8, buf);

				i=(int)(m_MapParameters.iInnerBottom+m_MapParameters.iNoteFontHeight/2);

				if( ToCanvas==true)
					m_pFun.TextOutA(m_MapParameters.Canvas,m_MapParameters.iInnerRight+3,i, "(荷载数)");
				else
					m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight+3,m_MapParameters.iHeight-i, (short)8, "(荷载数)");
			}
		}

      //绘制点号
		private void DrawingPointMarks(bool ToCanvas)
		{
			// Draws nothing unless point marks are enabled; otherwise it passes the settlement
			// list to the shared marker routine.
			if (!m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks)
				return;
			m_pFun.DrawingPointMarks(ToCanvas,m_iDrawDirection,0,-1," ",m_pPointData,m_MapParameters);
		}
   }
}
