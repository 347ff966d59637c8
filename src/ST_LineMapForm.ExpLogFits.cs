/*
 * Fits H against scaled time t = Days·m_fRegDays + X0 for the points from m_pRegressStartPoint
 * through m_pRegressEndPoint, walked via Next, to four nonlinear curves, one per method. Each
 * method seeds its parameters from a closed-form straight-line fit of a linearized form. It then
 * refines them by damped Gauss–Newton, building normal equations in m_fNormalA and passing them to
 * JFC. Results go into row FunctionsN of m_fFunctionsParamaters (0 flag, 1–3 parameters, 6 RMSE,
 * 7–9 errors, 12 |R|, 13 F). RegressX0 and RegressY0 serve as starting values and are overwritten.
 * CalculatMeanY is called after the fitted offsets are stored and before m_fMeanY[FunctionsN] is
 * read.
 */
namespace Settlement10x
{
	using System;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	public partial class ST_LineMapForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fits H = Y0 − A/(1+B·exp(C·t)) with X0 held at 0, refining A, B, C and Y0; A, B, C go to
		/// columns 1–3 and Y0 back to RegressY0.
		/// </summary>
		private void RegressFunctions5(int FunctionsN)
		{
			int i,n,m;

			double[] fFpLast = new double[4];
			double[] fFpNewA = new double[5];

			double fX,fY,fS,fF,fE,fRMSE,fX0;
			TSettlementPointData pDataLocal;

			// Column 0 is the acceptance flag: cleared first and set to 100 only on the last step,
			// so every early return leaves the fit rejected even if other columns were already
			// written.
			this.m_fFunctionsParamaters[FunctionsN,0]=0.0f;

			// Four parameters are fitted, so fewer than four points cannot determine them.
			if (this.m_iRegressPointsNo<4) return;

			this.RegressX0[FunctionsN]=0.0f;

			// The starting A is five times the current Y0; the logarithm below needs A/(Y0−H)
			// greater than 1 to give a finite value.
			fFpLast[0]=this.RegressY0[FunctionsN]*5.0f;

			// Accumulators for a straight-line fit: fS = Σx, fF = Σy, fE = Σx², fRMSE = Σxy (the
			// names are reused as scratch).
			fS=0.0f;
			fY=0.0f;
			fF=0.0f;
			fE=0.0f;
			fRMSE=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];
				// Rearranging the model gives ln(A/(Y0−H) − 1) = ln B + C·t, a line in t.
				fY=Math.Log(fFpLast[0]/(this.RegressY0[FunctionsN]-pDataLocal.ThisData.H)-1.0f);

				fS+=fX;
				fF+=fY;
				fE+=fX*fX;
				fRMSE+=fX*fY;
			}

			// Determinant n·Σx² − (Σx)² of the 2×2 normal equations; it is near zero when all t
			// values are (almost) equal, and then no line is defined.
			fX0=this.m_iRegressPointsNo*fE-fS*fS;

			if (Math.Abs(fX0)<0.000001) return;

			// Intercept (Σx²Σy − ΣxΣxy)/det is ln B and slope (nΣxy − ΣxΣy)/det is C. Example:
			// points (0,1),(1,3),(2,5) give det=6, intercept (45−39)/6=1, slope (39−27)/6=2.
			fX=(fE*fF-fS*fRMSE)/fX0;
			fY=(this.m_iRegressPointsNo*fRMSE-fS*fF)/fX0;

			// B is exp(intercept), except that intercepts beyond ±999 are kept as they are.
			if (Math.Abs(fX)>999.0) fFpLast[1]=fX;
			else fFpLast[1]=Math.Exp(fX);

			fFpLast[2]=fY;
			fFpLast[3]=this.RegressY0[FunctionsN];

			// At most 501 iterations; n ends above 500 only when no step met the tolerances.
			for(n=0;n<=500;n++)
			{
				// m_fNormalA is used by all four fits, so it is cleared every iteration; rows and
				// columns 1–4 take JᵀJ and column 5 takes Jᵀr.
				for(i=0;i<7;i++)
				for(m=0;m<7;m++) this.m_fNormalA[i,m]=0.0f;

				for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
				{
					fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];

					// Once |C·t| passes 713 the exponential is not attempted and the fit is
					// abandoned.
					if (Math.Abs(fX*fFpLast[2])>713.0) return;

					try
					{
						fE=Math.Exp(fX*fFpLast[2]);
						fRMSE=1.0f+fFpLast[1]*fE;

						// Derivatives of Y0 − A/(1+B·e), with e = exp(C·t) and fRMSE = 1+B·e, with
						// respect to A, B, C and Y0: −1/fRMSE, A·e/fRMSE², A·B·e·t/fRMSE², 1.
						fFpNewA[1]=-1.0f/fRMSE;
						fFpNewA[2]=fFpLast[0]*fE/(fRMSE*fRMSE);
						fFpNewA[3]=fFpLast[0]*fFpLast[1]*fE*fX/(fRMSE*fRMSE);
						fFpNewA[4]=1.0f;

						fF=pDataLocal.ThisData.H-(fFpLast[3]-fFpLast[0]/(1.0f+fFpLast[1]*fE));

						for(i=1;i<5;i++)
						{
							// Accumulates JᵀJ·δ = Jᵀr point by point; any exception in the step
							// ends the fit unaccepted.
							this.m_fNormalA[i,5]+=fFpNewA[i]*fF;

							for(m=1;m<5;m++) this.m_fNormalA[i,m]+=fFpNewA[i]*fFpNewA[m];
						}
					}
					catch (Exception)
					{
						return;
					}
				}

				//Damped correction

				this.m_fNormalA[1,1]+=0.000001;
				// Diagonal increments grow from 1e-6 for A to 0.1 for Y0; adding positive terms
				// keeps JᵀJ invertible even if a derivative column is zero at every point.
				this.m_fNormalA[2,2]+=0.0001;
				this.m_fNormalA[3,3]+=0.01;
				this.m_fNormalA[4,4]+=0.1;

				// A true result from JFC ends the fit; otherwise column 5 is read as the
				// correction δ for each parameter.
				if (this.JFC(this.m_fNormalA,4)) return;

				fFpLast[0]+=this.m_fNormalA[1,5];
				fFpLast[1]+=this.m_fNormalA[2,5];
				fFpLast[2]+=this.m_fNormalA[3,5];
				fFpLast[3]+=this.m_fNormalA[4,5];

				// The loop stops once every correction of this step is smaller than its
				// tolerance.
				if (Math.Abs(this.m_fNormalA[1,5])<0.001 &&
					Math.Abs(this.m_fNormalA[2,5])<0.01 &&
					Math.Abs(this.m_fNormalA[3,5])<0.01 &&
					Math.Abs(this.m_fNormalA[4,5])<0.1)
				{
					break;
				}
			}

			// No converged step in 501 tries: the flag stays 0 and nothing is stored.
			if (n>500) return;

			// Converged values are stored before the quality checks, so they stay in place even
			// when |R| later rejects the fit.
			this.m_fFunctionsParamaters[FunctionsN,1]=fFpLast[0];
			this.m_fFunctionsParamaters[FunctionsN,2]=fFpLast[1];
			this.m_fFunctionsParamaters[FunctionsN,3]=fFpLast[2];
			this.RegressY0[FunctionsN]=fFpLast[3];

			//Deviation

			this.CalculatMeanY(FunctionsN);

			// fS collects squared residuals (SSE); fY collects squares of (Y0−H) about
			// m_fMeanY[FunctionsN] (SST).
			fS=0.0f;
			fY=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];
				fF=this.RegressY0[FunctionsN]-pDataLocal.ThisData.H;

				fE=Math.Exp(fX*fFpLast[2]);
				// Residual on the Y0−H scale; it is the negative of the H residual used in the
				// iterations, so its square is the same.
				fRMSE=fF-fFpLast[0]/(1.0f+fFpLast[1]*fE);

				fS+=fRMSE*fRMSE;
				fY+=(fF-this.m_fMeanY[FunctionsN])*(fF-this.m_fMeanY[FunctionsN]);
			}

			// n−4 degrees of freedom; after the earlier guard, the else branch happens only with
			// exactly four points, where 99.99 marks the errors as unavailable.
			if (this.m_iRegressPointsNo-4>0)
			{
				fRMSE=Math.Sqrt(fS/(this.m_iRegressPointsNo-4));
				this.m_fFunctionsParamaters[FunctionsN,6]=fRMSE;

				// Standard errors of A, B and C: RMSE times the square root of the matching
				// diagonal entry of m_fNormalA from the final iteration.
				this.m_fFunctionsParamaters[FunctionsN,7]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[1,1]));
				this.m_fFunctionsParamaters[FunctionsN,8]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[2,2]));
				this.m_fFunctionsParamaters[FunctionsN,9]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[3,3]));
			}
			else
			{
				this.m_fFunctionsParamaters[FunctionsN,6]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,7]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,8]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,9]=99.99;
			}

			//|R|

			if (fS<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=1.0f;
			else if (fY<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			else
			{
				// |R| = √(1 − SSE/SST), e.g. SSE=2, SST=10 gives √0.8 ≈ 0.894; SSE near 0 counts
				// as 1, while SST near 0 or SSE ≥ SST gives 0.
				fRMSE=1.0f-fS/fY;
				if (fRMSE>0.0f) this.m_fFunctionsParamaters[FunctionsN,12]=Math.Sqrt(1.0-fS/fY);
				else this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			}

			// Fits with |R| below 0.618 keep their statistics but are left unaccepted.
			if (this.m_fFunctionsParamaters[FunctionsN,12]<0.6180) return;

			this.m_fFunctionsParamaters[FunctionsN,0]=100.0f;

			//F=(unit%/R)^2*m/(1-(unit%/R)^2)					m-points number

			fS=this.m_fFunctionsParamaters[FunctionsN,12]*this.m_fFunctionsParamaters[FunctionsN,12];

			// F = R²·(n−4)/(1−R²); R=0.9, n=10 gives 0.81·6/0.19 ≈ 25.6. When R² is within 1e-5 of
			// 1, 0 is stored instead of dividing.
			if (Math.Abs(1.0f-fS)>0.00001)
				this.m_fFunctionsParamaters[FunctionsN,13]=fS*(this.m_iRegressPointsNo-4)/(1-fS);
			else this.m_fFunctionsParamaters[FunctionsN,13]=0.0f;
		}

		/// <summary>
		/// Fits H = Y0 − 1/(a + b·exp(−(t+X0))), refining a, b, Y0 and X0; a and b go to columns 1
		/// and 2.
		/// </summary>
		private void RegressFunctions6(int FunctionsN)
		{
			int i,n,m;
			double[] fFpLast = new double[4];
			double[] fFpNewA = new double[5];

			double fX,fY,fS,fF,fE,fRMSE,fX0,fK;
			double Ssxx,Ssxy,Syy;
			TSettlementPointData pDataLocal;

			this.m_fFunctionsParamaters[FunctionsN,0]=0.0f;

			if (this.m_iRegressPointsNo<4) return;

			// X0 starts at 0 for the linear guess and is then refined, unlike in
			// RegressFunctions5.
			this.RegressX0[FunctionsN]=0.0f;

			//a+b/t

			Ssxx=0.0f;
			// Despite their names: Ssxx = Σx, Ssxy = Σy, Syy = Σx², fX0 = Σxy.
			Ssxy=0.0f;
			Syy=0.0f;
			fX0=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];
				fY=this.RegressY0[FunctionsN]-pDataLocal.ThisData.H;

				// Linear guess: 1/(Y0−H) = a + b·exp(−t) is a line in exp(−t).
				fX=Math.Exp(-fX);

				fY=1.0f/fY;

				Ssxx+=fX;
				Ssxy+=fY;
				Syy+=fX*fX;
				fX0+=fX*fY;
			}

			fRMSE=this.m_iRegressPointsNo*Syy-Ssxx*Ssxx;

			if (Math.Abs(fRMSE)<0.000001) return;

			// Same closed form as in RegressFunctions5: intercept a, slope b.
			fX=(Syy*Ssxy-Ssxx*fX0)/fRMSE;
			fY=(this.m_iRegressPointsNo*fX0-Ssxx*Ssxy)/fRMSE;

			fFpLast[0]=fX;
			fFpLast[1]=fY;
			fFpLast[2]=this.RegressY0[FunctionsN];
			fFpLast[3]=this.RegressX0[FunctionsN];

			for(n=0;n<=500;n++)
			{
				for(i=0;i<7;i++)
				for(m=0;m<7;m++) this.m_fNormalA[i,m]=0.0f;

				for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
				{
					// t here uses the running X0 estimate fFpLast[3], not RegressX0.
					fX=pDataLocal.ThisData.Days*this.m_fRegDays+fFpLast[3];

					if (Math.Abs(fX)>713.0)
					{
						return;
					}

					try
					{
						fK=Math.Exp(-fX);
						fX=fFpLast[0]+fFpLast[1]*fK;

						// A near-zero a + b·K would blow up the model, so the fit stops; otherwise
						// fX becomes (a+bK)².
						if (Math.Abs(fX)<0.000001)
						{
							return;
						}
						else
						{
							fX*=fX;
						}

						// Derivatives of Y0 − 1/(a+bK): 1/(a+bK)², K/(a+bK)², 1 for Y0, and
						// −bK/(a+bK)² for X0, since dK/dX0 = −K.
						fFpNewA[1]=1.0f/fX;
						fFpNewA[2]=fK/fX;
						fFpNewA[3]=1.0f;
						fFpNewA[4]=-fFpLast[1]*fK/fX;

						fRMSE=pDataLocal.ThisData.H-(fFpLast[2]-1.0f/(fFpLast[0]+fFpLast[1]*fK));

						for(i=1;i<5;i++)
						{
							this.m_fNormalA[i,5]+=fFpNewA[i]*fRMSE;

							for(m=1;m<5;m++) this.m_fNormalA[i,m]+=fFpNewA[i]*fFpNewA[m];
						}
					}
					catch (Exception)
					{
						return;
					}
				}

				//Damped correction

				this.m_fNormalA[1,1]+=0.00001;
				// Y0 gets the heaviest damping (0.1); a and b must then settle to 1e-5 and Y0 and
				// X0 to 1e-3.
				this.m_fNormalA[2,2]+=0.00001;
				this.m_fNormalA[3,3]+=0.1;
				this.m_fNormalA[4,4]+=0.001;

				if (this.JFC(this.m_fNormalA,4)) return;

				fFpLast[0]+=this.m_fNormalA[1,5];
				fFpLast[1]+=this.m_fNormalA[2,5];
				fFpLast[2]+=this.m_fNormalA[3,5];
				fFpLast[3]+=this.m_fNormalA[4,5];

				if (	Math.Abs(this.m_fNormalA[1,5])<0.00001 &&
						Math.Abs(this.m_fNormalA[2,5])<0.00001 &&
						Math.Abs(this.m_fNormalA[3,5])<0.001 &&
						Math.Abs(this.m_fNormalA[4,5])<0.001 )
				{
					break;
				}
			}

			if (n>500)
			{
				return;
			}

			// Converged values are written before the quality checks, as in RegressFunctions5.
			this.m_fFunctionsParamaters[FunctionsN,1]=fFpLast[0];
			this.m_fFunctionsParamaters[FunctionsN,2]=fFpLast[1];
			this.RegressY0[FunctionsN]=fFpLast[2];
			this.RegressX0[FunctionsN]=fFpLast[3];

			//Deviation

			this.CalculatMeanY(FunctionsN);

			fS=0.0f;
			fY=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];
				fF=this.RegressY0[FunctionsN]-pDataLocal.ThisData.H;

				fE=Math.Exp(-fX);
				// Residual taken directly on H with the stored Y0 and X0.
				fRMSE=pDataLocal.ThisData.H-(this.RegressY0[FunctionsN]-1.0f/(fFpLast[0]+fFpLast[1]*fE));

				fS+=fRMSE*fRMSE;
				fY+=(fF-this.m_fMeanY[FunctionsN])*(fF-this.m_fMeanY[FunctionsN]);
			}

			if (this.m_iRegressPointsNo-4>0)
			{
				fRMSE=Math.Sqrt(fS/(this.m_iRegressPointsNo-4));
				this.m_fFunctionsParamaters[FunctionsN,6]=fRMSE;

				// Only a and b get standard errors; column 9 is not touched here.
				this.m_fFunctionsParamaters[FunctionsN,7]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[1,1]));
				this.m_fFunctionsParamaters[FunctionsN,8]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[2,2]));
			}
			else
			{
				this.m_fFunctionsParamaters[FunctionsN,6]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,7]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,8]=99.99;
			}

			//|R|

			if (fS<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=1.0f;
			else if (fY<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			else
			{
				fRMSE=1.0f-fS/fY;
				if (fRMSE>0.0f) this.m_fFunctionsParamaters[FunctionsN,12]=Math.Sqrt(1.0-fS/fY);
				else this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			}

			// Same 0.618 acceptance threshold as the other fits.
			if (this.m_fFunctionsParamaters[FunctionsN,12]<0.6180)
			{
				return;
			}

			this.m_fFunctionsParamaters[FunctionsN,0]=100.0f;

			//F=(unit%/R)^2*m/(1-(unit%/R)^2)					m-points number

			fS=this.m_fFunctionsParamaters[FunctionsN,12]*this.m_fFunctionsParamaters[FunctionsN,12];

			// F uses n−4 degrees of freedom for the four fitted parameters.
			if (Math.Abs(1.0f-fS)>0.00001)
				this.m_fFunctionsParamaters[FunctionsN,13]=fS*(this.m_iRegressPointsNo-4)/(1-fS);
			else this.m_fFunctionsParamaters[FunctionsN,13]=0.0f;
		}

		/// <summary>
		/// yn=-c1/Ln(t)+c2
		/// </summary>
		/// <param name="FunctionsN"></param>
		private void RegressFunctions7(int FunctionsN)
		{
			int i;
			int n;
			int m;
			double[] fFpLast = new double[4];
			double[] fFpNewA = new double[5];

			double fX;
			double fY;
			double fS;
			double fF;
			double fE;
			double fRMSE;
			double fX0;
			double Ssxx;
			double Ssxy;
			double Syy;
			TSettlementPointData pDataLocal;

			this.m_fFunctionsParamaters[FunctionsN,0]=0.0f;

			// Three parameters are fitted, so three points suffice.
			if (this.m_iRegressPointsNo<3)
			{
				return;
			}

			//-c1/Ln(t)+c2

			Ssxx=0.0f;
			Ssxy=0.0f;
			Syy=0.0f;
			fX0=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];

				// Linear guess regresses Y0−H on 1/ln(t); t must exceed 1 for ln(t) to be positive
				// and nonzero.
				fX=1.0/Math.Log(fX);

				fY=this.RegressY0[FunctionsN]-pDataLocal.ThisData.H;

				Ssxx+=fX;
				Ssxy+=fY;
				Syy+=fX*fX;
				fX0+=fX*fY;
			}

			fRMSE=this.m_iRegressPointsNo*Syy-Ssxx*Ssxx;

			if (Math.Abs(fRMSE)<0.000001)
			{
				return;
			}

			// Intercept and slope seed c0 and c1; X0 starts from the current RegressX0.
			fX=(Syy*Ssxy-Ssxx*fX0)/fRMSE;
			fY=(this.m_iRegressPointsNo*fX0-Ssxx*Ssxy)/fRMSE;

			//X=-c1/Ln(Y-c3)+c2

			fFpLast[0]=fX;
			fFpLast[1]=fY;
			fFpLast[2]=this.RegressX0[FunctionsN];

			// Up to 1501 iterations for this slower-converging form.
			for(n=0;n<=1500;n++)
			{
				for(i=0;i<7;i++)
				for(m=0;m<7;m++)
				{
					this.m_fNormalA[i,m]=0.0f;
				}

				for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
				{
					fX=pDataLocal.ThisData.Days*this.m_fRegDays+fFpLast[2];
					fF=this.RegressY0[FunctionsN]-pDataLocal.ThisData.H;

					// t+X0 below 1.0001 makes ln near zero or negative and 1/ln explode, so the
					// fit stops.
					if (fX<1.0001)
					{
						return;
					}

					try
					{
						fE=Math.Log(fX);

						fFpNewA[1]=1.0f;
						fFpNewA[2]=1.0/fE;
						// Derivatives of c0 + c1/ln x are 1, 1/ln x and, for X0, −c1/(x·ln²x),
						// since d(1/ln x)/dx = −1/(x·ln²x).
						fFpNewA[3]=-fFpLast[1]/(fX*fE*fE);	//Derived function of X0

						// The iterations fit H = c0 + c1/ln(t+X0) directly on the H scale.
						fRMSE=pDataLocal.ThisData.H-(fFpLast[0]+fFpLast[1]/fE);

						for(i=1;i<4;i++)
						{
							this.m_fNormalA[i,4]+=fFpNewA[i]*fRMSE;

							for(m=1;m<4;m++) this.m_fNormalA[i,m]+=fFpNewA[i]*fFpNewA[m];
						}
					}
					catch (Exception)
					{
						return;
					}
				}

				//Damped correction

				this.m_fNormalA[1,1]+=0.0001;
				this.m_fNormalA[2,2]+=0.0001;
				this.m_fNormalA[3,3]+=0.0001;

				// A 3×3 system, so the correction is read from column 4.
				if (this.JFC(this.m_fNormalA,3)) return;

				fFpLast[0]+=this.m_fNormalA[1,4];
				fFpLast[1]+=this.m_fNormalA[2,4];
				fFpLast[2]+=this.m_fNormalA[3,4];

				if (Math.Abs(this.m_fNormalA[1,4])<0.0001 &&
					Math.Abs(this.m_fNormalA[2,4])<0.0001 &&
					Math.Abs(this.m_fNormalA[3,4])<0.0001)
				{// conditional convergence criterion

					break;
				}
			}

			if (n>1500)
			{
				return;
			}

			// Stored negated with Y0 set to 0, so that Y0 − H = −c0 − c1/ln(t) gives the same
			// curve; c0=2 and c1=−3 are stored as −2 and 3.
			this.m_fFunctionsParamaters[FunctionsN,1]=-fFpLast[0];
			this.m_fFunctionsParamaters[FunctionsN,2]=-fFpLast[1];
			this.RegressX0[FunctionsN]=fFpLast[2];
			this.RegressY0[FunctionsN]=0.0f;

			//Deviation

			this.CalculatMeanY(FunctionsN);

			fS=0.0f;
			fY=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];
				fF=this.RegressY0[FunctionsN]-pDataLocal.ThisData.H;

				//-c1/Ln(t)+c2

				fRMSE=pDataLocal.ThisData.H-(fFpLast[0]+fFpLast[1]/Math.Log(fX));

				// The residual uses the unnegated fFpLast values, matching the iteration model.
				fS+=fRMSE*fRMSE;
				fY+=(fF-this.m_fMeanY[FunctionsN])*(fF-this.m_fMeanY[FunctionsN]);
			}

			// n−3 degrees of freedom; exactly three points yields 99.99 placeholders.
			if (this.m_iRegressPointsNo-3>0)
			{
				fRMSE=Math.Sqrt(fS/(this.m_iRegressPointsNo-3));
				this.m_fFunctionsParamaters[FunctionsN,6]=fRMSE;

				this.m_fFunctionsParamaters[FunctionsN,7]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[1,1]));
				this.m_fFunctionsParamaters[FunctionsN,8]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[2,2]));
			}
			else
			{
				this.m_fFunctionsParamaters[FunctionsN,6]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,7]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,8]=99.99;
			}

			//|R|

			if (fS<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=1.0f;
			else if (fY<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			else
			{
				fRMSE=1.0f-fS/fY;

				if (fRMSE>0.0f)
				{
					this.m_fFunctionsParamaters[FunctionsN,12]=Math.Sqrt(1.0-fS/fY);
				}
				else this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			}

			// Same 0.618 acceptance threshold.
			if (this.m_fFunctionsParamaters[FunctionsN,12]<0.6180) return;

			this.m_fFunctionsParamaters[FunctionsN,0]=100.0f;

			//F=(unit%/R)^2*m/(1-(unit%/R)^2)					m:points number

			fS=this.m_fFunctionsParamaters[FunctionsN,12]*this.m_fFunctionsParamaters[FunctionsN,12];

			if (Math.Abs(1.0f-fS)>0.00001)
			{
				// F uses n−3 degrees of freedom.
				this.m_fFunctionsParamaters[FunctionsN,13]=fS*(this.m_iRegressPointsNo-3)/(1-fS);
			}
			else this.m_fFunctionsParamaters[FunctionsN,13]=0.0f;
		}

		/// <summary>
		/// yn=A*Ln(t)+B
		/// </summary>
		/// <param name="FunctionsN"></param>
		private void RegressFunctions8(int FunctionsN)
		{
			int i;
			int n;
			int m;
			double[] fFpLast = new double[3];
			double[] fFpNewA = new double[4];

			double fX;
			double fY;
			double fS;
			double fF;
			double fE;
			double fRMSE;
			double fX0;
			double Ssxx;
			double Ssxy;
			double Syy;
			TSettlementPointData pDataLocal;

			this.m_fFunctionsParamaters[FunctionsN,0]=0.0f;

			// Three parameters, so three points suffice.
			if (this.m_iRegressPointsNo<3)
			{
				return;
			}

			//A*Ln(t)+C3

			Ssxx=0.0f;
			Ssxy=0.0f;
			Syy=0.0f;
			fX0=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];

				// Linear guess regresses Y0−H on ln(t).
				fX=Math.Log(fX);

				fY=this.RegressY0[FunctionsN]-pDataLocal.ThisData.H;

				Ssxx+=fX;
				Ssxy+=fY;
				Syy+=fX*fX;
				fX0+=fX*fY;
			}

			fRMSE=this.m_iRegressPointsNo*Syy-Ssxx*Ssxx;

			if (Math.Abs(fRMSE)<0.000001)
			{
				return;
			}

			fX=(Syy*Ssxy-Ssxx*fX0)/fRMSE;
			fY=(this.m_iRegressPointsNo*fX0-Ssxx*Ssxy)/fRMSE;

			//Y=A*Ln(t)+C3

			fFpLast[0]=fX;
			fFpLast[1]=fY;
			fFpLast[2]=this.RegressX0[FunctionsN];

			for(n=0;n<=1500;n++)
			{
				for(i=0;i<7;i++)
				for(m=0;m<7;m++) this.m_fNormalA[i,m]=0.0f;

				for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
				{
					fX=pDataLocal.ThisData.Days*this.m_fRegDays+fFpLast[2];

					// A negative t+X0 has no logarithm, so the fit stops.
					if (fX<0.0f)
					{
						return;
					}

					try
					{
						fE=Math.Log(fX);

						fFpNewA[1]=1.0f;
						// The iterations fit H = c0 − c1·ln(t+X0); the derivatives are 1, −ln x
						// and −c1/x for X0.
						fFpNewA[2]=-fE;
						fFpNewA[3]=-fFpLast[1]/fX;

						fRMSE=pDataLocal.ThisData.H-(fFpLast[0]-fFpLast[1]*fE);

						for(i=1;i<4;i++)
						{
							this.m_fNormalA[i,4]+=fFpNewA[i]*fRMSE;

							for(m=1;m<4;m++) this.m_fNormalA[i,m]+=fFpNewA[i]*fFpNewA[m];
						}
					}
					catch (Exception)
					{
						return;
					}
				}

				//Damped correction

				this.m_fNormalA[1,1]+=0.0001;
				// X0 is damped most (0.1).
				this.m_fNormalA[2,2]+=0.00001;
				this.m_fNormalA[3,3]+=0.1;

				if (this.JFC(this.m_fNormalA,3)) return;

				fFpLast[0]+=this.m_fNormalA[1,4];
				fFpLast[1]+=this.m_fNormalA[2,4];
				fFpLast[2]+=this.m_fNormalA[3,4];

				if (	Math.Abs(this.m_fNormalA[1,4])<0.0001 &&
					Math.Abs(this.m_fNormalA[2,4])<0.0001 &&
					Math.Abs(this.m_fNormalA[3,4])<0.0001)
				{
					break;
				}
			}

			if (n>1500)
			{
				return;
			}

			// c0 moves into RegressY0 and column 1 becomes 0, so the stored form is Y0 − H =
			// c1·ln(t+X0). For c0=10, c1=2 and t+X0=e, H = 8 and Y0−H = 2 = 2·ln e.
			this.m_fFunctionsParamaters[FunctionsN,1]=0.0f;
			this.m_fFunctionsParamaters[FunctionsN,2]=fFpLast[1];
			this.RegressX0[FunctionsN]=fFpLast[2];
			this.RegressY0[FunctionsN]=fFpLast[0];

			// Zeroing matches column 1, so the deviation pass evaluates the stored form.
			fFpLast[0]=0.0f;

			//Deviation

			this.CalculatMeanY(FunctionsN);

			fS=0.0f;
			fY=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];
				fF=this.RegressY0[FunctionsN]-pDataLocal.ThisData.H;

				fE=Math.Log(fX);
				// Residual on the Y0−H scale; it has the same square as the H residual.
				fRMSE=fF-(fFpLast[0]+fFpLast[1]*fE);

				fS+=fRMSE*fRMSE;
				fY+=(fF-this.m_fMeanY[FunctionsN])*(fF-this.m_fMeanY[FunctionsN]);
			}

			if (this.m_iRegressPointsNo-3>0)
			{
				fRMSE=Math.Sqrt(fS/(this.m_iRegressPointsNo-3));
				this.m_fFunctionsParamaters[FunctionsN,6]=fRMSE;

				this.m_fFunctionsParamaters[FunctionsN,7]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[1,1]));
				this.m_fFunctionsParamaters[FunctionsN,8]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[2,2]));
			}
			else
			{
				this.m_fFunctionsParamaters[FunctionsN,6]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,7]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,8]=99.99;
			}

			//|R|

			if (fS<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=1.0f;
			else if (fY<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			else
			{
				fRMSE=1.0f-fS/fY;
				if (fRMSE>0.0f) this.m_fFunctionsParamaters[FunctionsN,12]=Math.Sqrt(1.0-fS/fY);
				else this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			}

			// Same 0.618 acceptance threshold.
			if (this.m_fFunctionsParamaters[FunctionsN,12]<0.6180) return;

			this.m_fFunctionsParamaters[FunctionsN,0]=100.0f;

			//F=(unit%/R)^2*m/(1-(unit%/R)^2)					m:points number

			fS=this.m_fFunctionsParamaters[FunctionsN,12]*this.m_fFunctionsParamaters[FunctionsN,12];

			if (Math.Abs(1.0f-fS)>0.00001)
			{
				// F uses n−3 degrees of freedom.
				this.m_fFunctionsParamaters[FunctionsN,13]=fS*(this.m_iRegressPointsNo-3)/(1-fS);
			}
			else this.m_fFunctionsParamaters[FunctionsN,13]=0.0f;
		}

		/// <summary>
		/// 1/Yn=C1*t/(X0+X1*t)^2+C2/(X0+X1*t)+C3
		/// 1/Yn=c1+c2/Xn
		/// </summary>
		/// <param name="FunctionsN"></param>
		private void RegressFunctions9(int FunctionsN)
		{
			int i;
			int n;
			int m;
			double[] fFpLast = new double[4];
			double[] fFpNewA = new double[5];

			double fX;
			double fY;
			double fS;
			double fF;
			double fE;
			double fRMSE;
			double fX0;
			double Ssxx;
			double Ssxy;
			double Syy;
			TSettlementPointData pDataLocal;

			this.m_fFunctionsParamaters[FunctionsN,0]=0.0f;

			// Four parameters, so at least four points are needed.
			if (this.m_iRegressPointsNo<4) return;

			//1/Yn=c1+c2/Xn

			Ssxx=0.0f;
			Ssxy=0.0f;
			Syy=0.0f;
			fX0=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];

				// Linear guess: 1/(Y0−H) = a + b/t is a line in 1/t.
				fX=1.0/fX;

				fY=1.0/(this.RegressY0[FunctionsN]-pDataLocal.ThisData.H);

				Ssxx+=fX;
				Ssxy+=fY;
				Syy+=fX*fX;
				fX0+=fX*fY;
			}

			fRMSE=this.m_iRegressPointsNo*Syy-Ssxx*Ssxx;

			if (Math.Abs(fRMSE)<0.000001) return;

			fX=(Syy*Ssxy-Ssxx*fX0)/fRMSE;
			fY=(this.m_iRegressPointsNo*fX0-Ssxx*Ssxy)/fRMSE;

			// With intercept a and slope b, Y0 − H = 1/(a + b/t) = t/(b + a·t), the form used in
			// the iterations.
			fFpLast[0]=fX;
			fFpLast[1]=fY;
			fFpLast[2]=this.RegressY0[FunctionsN];
			fFpLast[3]=this.RegressX0[FunctionsN];

			for(n=0;n<=1500;n++)
			{
				for(i=0;i<7;i++)
				for(m=0;m<7;m++) this.m_fNormalA[i,m]=0.0f;

				for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
				{
					fX=pDataLocal.ThisData.Days*this.m_fRegDays+fFpLast[3];
					// fE is the squared denominator (b + a·t)².
					fE=(fFpLast[1]+fFpLast[0]*fX)*(fFpLast[1]+fFpLast[0]*fX);

					try
					{
						// A near-zero denominator stops the fit.
						if (fE<0.0000001) return;

						// Derivatives of Y0 − t/(b+a·t): t²/fE for a, t/fE for b, 1 for Y0, and
						// −b/fE for X0, since d/dt of t/(b+a·t) is b/(b+a·t)².
						fFpNewA[1]=fX*fX/fE;
						fFpNewA[2]=fX/fE;
						fFpNewA[3]=1.0f;
						fFpNewA[4]=-fFpLast[1]/fE;

						fRMSE=pDataLocal.ThisData.H-(fFpLast[2]-fX/(fFpLast[1]+fFpLast[0]*fX));

						for(i=1;i<5;i++)
						{
							this.m_fNormalA[i,5]+=fFpNewA[i]*fRMSE;

							for(m=1;m<5;m++) this.m_fNormalA[i,m]+=fFpNewA[i]*fFpNewA[m];
						}
					}
					catch (Exception)
					{
						return;
					}
				}

				//Damped correction

				this.m_fNormalA[1,1]+=0.01;
				// a and b are damped most (0.01) and must settle to 1e-4; Y0 and X0 must settle to
				// 1e-5.
				this.m_fNormalA[2,2]+=0.01;
				this.m_fNormalA[3,3]+=0.0001;
				this.m_fNormalA[4,4]+=0.0001;

				if (this.JFC(this.m_fNormalA,4)) return;

				fFpLast[0]+=this.m_fNormalA[1,5];
				fFpLast[1]+=this.m_fNormalA[2,5];
				fFpLast[2]+=this.m_fNormalA[3,5];
				fFpLast[3]+=this.m_fNormalA[4,5];

				if (	Math.Abs(this.m_fNormalA[1,5])<0.0001 &&
					Math.Abs(this.m_fNormalA[2,5])<0.0001 &&
					Math.Abs(this.m_fNormalA[3,5])<0.00001 &&
					Math.Abs(this.m_fNormalA[4,5])<0.00001)
				{
					break;
				}
			}

			// No converged step in 1501 tries: nothing is stored.
			if (n>1500) return;

			// Written before the checks below, so a later early return leaves these values with
			// the flag at 0.
			this.m_fFunctionsParamaters[FunctionsN,1]=fFpLast[0];
			this.m_fFunctionsParamaters[FunctionsN,2]=fFpLast[1];
			this.RegressY0[FunctionsN]=fFpLast[2];
			this.RegressX0[FunctionsN]=fFpLast[3];

			//Deviation

			this.CalculatMeanY(FunctionsN);

			fS=0.0f;
			fY=0.0f;

			for(pDataLocal=this.m_pRegressStartPoint;pDataLocal!=this.m_pRegressEndPoint.Next;pDataLocal=pDataLocal.Next)
			{
				fX=pDataLocal.ThisData.Days*this.m_fRegDays+this.RegressX0[FunctionsN];
				fF=this.RegressY0[FunctionsN]-pDataLocal.ThisData.H;

				// A denominator this small at any point ends the deviation pass before R or the
				// flag are set.
				if (Math.Abs(fFpLast[1]+fFpLast[0]*fX)<0.00001) return;

				fRMSE=fF-fX/(fFpLast[1]+fFpLast[0]*fX);

				fS+=fRMSE*fRMSE;
				fY+=(fF-this.m_fMeanY[FunctionsN])*(fF-this.m_fMeanY[FunctionsN]);
			}

			// n−4 degrees of freedom; exactly four points yields 99.99 placeholders.
			if (this.m_iRegressPointsNo-4>0)
			{
				fRMSE=Math.Sqrt(fS/(this.m_iRegressPointsNo-4));
				this.m_fFunctionsParamaters[FunctionsN,6]=fRMSE;

				this.m_fFunctionsParamaters[FunctionsN,7]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[1,1]));
				this.m_fFunctionsParamaters[FunctionsN,8]=fRMSE*Math.Sqrt(Math.Abs(this.m_fNormalA[2,2]));
			}
			else
			{
				this.m_fFunctionsParamaters[FunctionsN,6]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,7]=99.99;
				this.m_fFunctionsParamaters[FunctionsN,8]=99.99;
			}

			//|R|

			if (fS<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=1.0f;
			else if (fY<0.00001) this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			else
			{
				fRMSE=1.0f-fS/fY;
				if (fRMSE>0.0f) this.m_fFunctionsParamaters[FunctionsN,12]=Math.Sqrt(1.0-fS/fY);
				else this.m_fFunctionsParamaters[FunctionsN,12]=0.0f;
			}

			// Same 0.618 acceptance threshold.
			if (this.m_fFunctionsParamaters[FunctionsN,12]<0.6180) return;

			this.m_fFunctionsParamaters[FunctionsN,0]=100.0f;

			//F=(unit%/R)^2*m/(1-(unit%/R)^2)					m:points number

			fS=this.m_fFunctionsParamaters[FunctionsN,12]*this.m_fFunctionsParamaters[FunctionsN,12];

			// F uses n−4 degrees of freedom.
			if (Math.Abs(1.0f-fS)>0.00001) this.m_fFunctionsParamaters[FunctionsN,13]=fS*(this.m_iRegressPointsNo-4)/(1-fS);
			else this.m_fFunctionsParamaters[FunctionsN,13]=0.0f;
		}
	}
}
