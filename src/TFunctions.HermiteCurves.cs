using System;
using System.Collections.Generic;
using System.Linq;

namespace Settlement10x
{
    partial class TFunctions
    {
//---------------- Dxf Functions -------------------

        public void DrawADxfPOLYLINE(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            bool bClose;
            int iTemp;

            TPositionOfDxfEntities pPositions;
            THLineData AHLineData = new THLineData();
            AHLineData.Next = null;
            THLineData AIsHLineData=AHLineData;

            // PositionData is a list with a dummy head; with no vertices there is nothing to draw.
            if (pLayerEntities.PositionData.Next == null) return;
            pPositions = pLayerEntities.PositionData.Next;

            while (pPositions != null)
            {
                AIsHLineData.Next = new THLineData();
                AIsHLineData = AIsHLineData.Next;
                AIsHLineData.x1 = pPositions.ThisData.x;
                AIsHLineData.y1 = pPositions.ThisData.y;
                AIsHLineData.Next = null;
                pPositions = pPositions.Next;
            }

            bClose = false;
            // fres carries the closed flag as a double; adding 0.1 before truncating turns 0.9999
            // into 1 instead of 0.
            iTemp = (int)(pLayerEntities.ThisData.fres+0.1);

            if (iTemp == 1) bClose = true;
		    // StepT of 4 / fMapScale gives about 4 screen pixels per sample whatever the zoom.
		    DrawAHimetLine(AHLineData, 1, 10, 0.9, bClose,
				    4 / pMapOfB.fMapScale, pMapOfB, ToCanvas, GetDXFColor(m_pen.Color),
				    0, 0, false, null);
        }

        public void DrawADxfSPLINE(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            double x, y, fR;

            TPositionOfDxfEntities pPositions = pLayerEntities.PositionData;

		    // Map-to-screen transform: x grows right from iInnerLeft, and y is flipped so that
		    // larger map y sits higher above iInnerBottom.
		    x = (pPositions.ThisData.x-pMapOfB.fMinMapX)*pMapOfB.fMapScale + pMapOfB.iInnerLeft;
		    y = pMapOfB.iInnerBottom-(pPositions.ThisData.y-pMapOfB.fMinMapY)*pMapOfB.fMapScale;
		    // fres is the radius in map units; scaling by fMapScale turns it into pixels.
		    fR=pLayerEntities.ThisData.fres*pMapOfB.fMapScale;

            if (ToCanvas) Ellipse(pMapOfB.Canvas, x - fR, y - fR, x + fR + 1, y + fR + 1);
            else pMapOfB.DXFR14Form.CircleToDxf( x, pMapOfB.iHeight-y, fR,
				    pLayerEntities.ThisData.iColorNum);
        }

        public void DrawADxfDefault(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            double x, y;

            TPositionOfDxfEntities pPositions = pLayerEntities.PositionData;

		
		    x = (pPositions.ThisData.x-pMapOfB.fMinMapX)*pMapOfB.fMapScale + pMapOfB.iInnerLeft;
		    y = pMapOfB.iInnerBottom-(pPositions.ThisData.y-pMapOfB.fMinMapY)*pMapOfB.fMapScale;

            if (ToCanvas)
            {
                Ellipse(pMapOfB.Canvas, x - 1, y - 1, 2, 2);
            }
            else pMapOfB.DXFR14Form.CircleToDxf(x, pMapOfB.iHeight - y, 1, GetDXFColor(m_pen.Color));
        }

        // Set Def of Draw POINT to MapCanvas.
        //use Def for DXF
        public void DrawADxfPOINT(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            double x, y;

            TPositionOfDxfEntities pPositions = pLayerEntities.PositionData;

            x = (pPositions.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
            y = pMapOfB.iInnerBottom - (pPositions.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;

            if (ToCanvas)
            {
                Ellipse(pMapOfB.Canvas, x - 1, y - 1, 2, 2);
            }
            else pMapOfB.DXFR14Form.CircleToDxf(x, pMapOfB.iHeight - y, 1, GetDXFColor(m_pen.Color));
        }

        // Set Def of Draw Text to MapCanvas.
        // Draw Text to Canvas and to Dxf.
        public void DrawADxfTEXT(bool ToCanvas, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB)
        {
            double x, y;
            double fHight= 0;

            fHight = TextSize(pMapOfB.Canvas, pLayerEntities.ThisData.cText, 1);

            TPositionOfDxfEntities pPositions = pLayerEntities.PositionData;

            x = (pPositions.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
            // The text height is subtracted so that the insertion point marks the text baseline
            // rather than its top edge.
            y = pMapOfB.iInnerBottom - (pPositions.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale- fHight;

            if (ToCanvas)
            {
                // The rotation is negated for the screen because screen y points down while the
                // DXF rotation is taken as stored.
                TextOutA(pMapOfB.Canvas, -pLayerEntities.ThisData.fres, x, y, pLayerEntities.ThisData.cText);
            }
            else pMapOfB.DXFR14Form.TextWithRotationToDxf(x, pMapOfB.iHeight - y, 8,
                                                   pLayerEntities.ThisData.cText, pLayerEntities.ThisData.fres);
        }

        //ToDxf Paper and ToCanvas

        // this function makes data for other function.
        // set Head of POINTS with data x and y. And the Head.Next is a TOutLines type.
        public TOutLines SetDxfNode(TOutLines DxfN, double x, double y)
        {
            // Any existing tail after DxfN is replaced; callers always pass the current tail, so
            // the list only grows.
            DxfN.Next = new TOutLines();

		    TOutLines DxfNTemp = DxfN.Next;
		    DxfNTemp.ThisData.x = x;
		    DxfNTemp.ThisData.y = y;

            DxfNTemp.Next = null;

            return DxfNTemp;
        }


        // this function generates a smoothed curve.
        public bool DrawAHimetLine(THLineData CurveHeader,
								double Scale,     // make points bigger or smaller, 
												// mainlly make points to the scale of the Screen
								int Smoothing,
								double MaxD,   // Use to make the distance of the smoothing point
								// MaxD is a double from 0 to 1.
								bool Closed,     // see if the line has to make up to the head point.
								double StepT,   // draw a line from (x,y) to (x, y), x and y are double
								// very close to each other. In this function, StepT is 
								// a rather small value. StepT is divide to line into a lot of small line
								// segments.
								TMapOfBuilding pMapOfB,
								bool ToCanvas,    // Parameters Off Where the curve to be drawn to
								int iColor,     //
								double x, double y,    // x, y, Catch and pCatched are use to 
                                // catch if the MouseDown point x,y is very close to the 
                                // smoothed canvas drawing line
								bool Catch,		//catch the mouse move line so that Edit the smoothing line point.
                                TVertix pCatched)    // return which smoothing line point is catched.
                                //this is usefull for modifing
        {
		THLineData Curve1, Curve2, CurveProcess;
		double x0 = 0, y0 = 0;

		TOutLines DxfN = null;
		TOutLines DxfNTemp = null;

		// The minimum step stops a zero or tiny scale from producing an unbounded number of
		// samples per segment.
		StepT *= Scale;
		if (StepT < 0.0002){
			 StepT=0.0002;
		}

		// A false return means fewer than two distinct points remain after duplicates are removed,
		// so nothing is drawn.
		if (!DealWithScaleAndSmoothing(CurveHeader, Scale, Smoothing, MaxD, Closed,StepT))
		    return false;
   		// to smooth the curve, delete the duple points
        // and CalculatCuvesK

		if (Smoothing < 5)
			if (!DealWithScaleAndSmoothing(CurveHeader, Scale, Smoothing + 1, MaxD, Closed,StepT))
				return false;
		// to make more smoothing is nessesary.

		// to set the head of the polyline and draw the polyline to the screen or to the dxf file.
		Curve1 = CurveHeader.Next;
		// The DXF polyline list is seeded with the first vertex; the loop below only appends
		// interior samples and segment ends.
		if (Curve1 != null)
		if (!ToCanvas){  // if Draw to Dxf output Devices(e.g. it is a plotter), Drawing Beginning Procedure.
			x0=(Curve1.x1-pMapOfB.fMinMapX)*pMapOfB.fMapScale + pMapOfB.iInnerLeft;
			y0=pMapOfB.iInnerBottom-(Curve1.y1-pMapOfB.fMinMapY)*pMapOfB.fMapScale;

			DxfN = (TOutLines)(new TOutLines());
			DxfNTemp = DxfN;
			DxfNTemp.Next = null;
        	DxfNTemp = SetDxfNode(DxfNTemp, x0, pMapOfB.iHeight-y0);	
  		}

		for (Curve1 = Curve1; Curve1 != null; Curve1 = Curve1.Next)
		{
			if (Curve1.Next != null)
			{
			// curve2 will get the data of smoothing line of point curve1 and curve1.Next
				Curve2 = HimetLine(Curve1, Curve1.Next, StepT);
				// The head node of the Hermite list is a dummy, so iteration starts at its Next.
				CurveProcess = Curve2.Next;
				Curve2 = CurveProcess;

				x0=(Curve1.x1-pMapOfB.fMinMapX)*pMapOfB.fMapScale + pMapOfB.iInnerLeft;
				y0=pMapOfB.iInnerBottom-(Curve1.y1-pMapOfB.fMinMapY)*pMapOfB.fMapScale;

				MoveTo(x0, y0);       // set MoveTo start position.

				for (Curve2=Curve2;Curve2 != null; Curve2 = CurveProcess)
				{
					x0 = (Curve2.x1-pMapOfB.fMinMapX)*pMapOfB.fMapScale + pMapOfB.iInnerLeft;
					y0 = pMapOfB.iInnerBottom-(Curve2.y1-pMapOfB.fMinMapY)*pMapOfB.fMapScale;
					
					if (Catch)      // if mouse down, catch the point that is in the 
						// smoothing line and very close to the mouse down point. 
						// and set pCatched values.
					{
						// Hit test uses the Manhattan distance in screen pixels, so a click within
						// 3 pixels of any sample counts as a catch.
						if (Math.Abs(x0-x)+Math.Abs(y0-y)<3)   // make the mouse down point x,y very close to the draw line
						{		// Set return values
							// The stored point is the mouse position mapped back from screen to
							// map coordinates, the inverse of the transform used for x0/y0.
							pCatched.x=(x-pMapOfB.iInnerLeft)/pMapOfB.fMapScale+pMapOfB.fMinMapX;
							pCatched.y=(pMapOfB.iInnerBottom-y)/pMapOfB.fMapScale+pMapOfB.fMinMapY;
							return true;
						}
					}
					else if (ToCanvas) 
                        LineTo(pMapOfB.Canvas, x0, y0);  // Draw to the Screen Canvas
					else 
						DxfNTemp = SetDxfNode(DxfNTemp,x0,pMapOfB.iHeight-y0);	// Draw to Dxf output Devices

					CurveProcess = Curve2.Next;
				}
				// Each segment ends exactly on the next input vertex, so rounding in the sampled
				// points does not build up across segments.
				x0 = (Curve1.Next.x1-pMapOfB.fMinMapX)*pMapOfB.fMapScale + pMapOfB.iInnerLeft;
				y0 = pMapOfB.iInnerBottom-(Curve1.Next.y1-pMapOfB.fMinMapY)*pMapOfB.fMapScale;

				if (!Catch)
				if (ToCanvas) 
                    LineTo(pMapOfB.Canvas, x0, y0);  // Draw to the Screen Canvas
				else                          // Draw to Dxf output Devices
					DxfNTemp = SetDxfNode(DxfNTemp,x0,pMapOfB.iHeight-y0);		
			}
		}

		// x0/y0 still hold the last vertex, so this closes the drawn path on that point; for DXF
		// the whole collected list is written once here.
		if (!Catch)
		if (ToCanvas) 
            LineTo(pMapOfB.Canvas, x0, y0);  // Draw to Screen Canvas
		else
		{							// 1. To Draw to Dxf Output output Devices
			DxfNTemp = SetDxfNode(DxfNTemp,x0,pMapOfB.iHeight-y0);
            pMapOfB.DXFR14Form.PolyLineToDxf(DxfN, iColor);  // 2. draw to file path outMapOfBuilding value DxfFileHd.
		}

        //return false to judge if the point is catched.
        return false;
        
        }

        public int GetDXFColor(System.Drawing.Color clCanvasColor)
        {
            int iColor = 8;

            if (clCanvasColor.Name == System.Drawing.Color.Black.Name) return 7;
            else if (clCanvasColor.Name == System.Drawing.Color.Blue.Name) return 5;
            else if (clCanvasColor.Name == System.Drawing.Color.Silver.Name) return 8;
            else if (clCanvasColor.Name == System.Drawing.Color.Green.Name) return 114;
            else if (clCanvasColor.Name == System.Drawing.Color.Red.Name) return 1;
            else if (clCanvasColor.Name == System.Drawing.Color.Yellow.Name) return 3;
            else if (clCanvasColor.Name == System.Drawing.Color.Gray.Name) return 252;
            else if (clCanvasColor.Name == System.Drawing.Color.Maroon.Name) return 244;
            else if (clCanvasColor.Name == System.Drawing.Color.Olive.Name) return 55;
            else if (clCanvasColor.Name == System.Drawing.Color.Navy.Name) return 174;
            else if (clCanvasColor.Name == System.Drawing.Color.Purple.Name) return 234;
            else if (clCanvasColor.Name == System.Drawing.Color.Teal.Name) return 144;
            else if (clCanvasColor.Name == System.Drawing.Color.Lime.Name) return 3;
            else if (clCanvasColor.Name == System.Drawing.Color.Fuchsia.Name) return 6;
            else if (clCanvasColor.Name == System.Drawing.Color.Aqua.Name) return 4;
            else return iColor;
        }


        // Make the Smoothing line 
        // This procedure this use In fucntion DrawAHimetLine(), see the code of DrawAHimetLine(),
        //     We can see that Point1 and Point2 are the points we smoothing and Point2 is
        // Point1.Next.
        // MoreSmoothing points are picked out between Point1 and Point2.
        public THLineData HimetLine(THLineData Point1, THLineData Point2, double StepT)
        {
		// A cubic Hermite curve from Point1 to Point2, the tangents x2, y2 of both
		// points are scaled by the distance between the two points.

		THLineData Curve;
		THLineData Curve2;
		// The returned list starts with a dummy head whose Next holds the first sample; callers
		// skip the head.
		THLineData CurveHeader = new THLineData();

		CurveHeader.Next = null;
		Curve2 = CurveHeader;
		
		double x0, y0, x1, y1, xr, yr, xrv, yrv; //x0...yrv are control variables
        double x3 = 0, y3 = 0, x4, y4, xT, yT;
		double xx, yy;
		double fLength;
        

		x0 = Point1.x1; y0= Point1.y1; xr=Point1.x2; yr=Point1.y2;
		x1 = Point2.x1; y1= Point2.y1; xrv=Point2.x2; yrv=Point2.y2;

		fLength = Math.Sqrt( (x1-x0)*(x1-x0) + (y1-y0)*(y1-y0) );

		// Coincident endpoints give no chord to scale by and would divide by zero below, so only
		// the empty head node is returned.
		if (fLength  < 0.0000001)
			return CurveHeader;

		// The tangents stored in x2/y2 are unit vectors, so multiplying by the chord length makes
		// their magnitude match the segment length.
		xr = xr*fLength; yr = yr*fLength; xrv=xrv*fLength; yrv=yrv*fLength;
       
        xx = x0;
        xT = xr;
		x4 = 2*xx - 2*x1 + xT + xrv;
		x3 = -3*xx + 3*x1 - 2*xT - xrv;
		
		yy = y0;
		yT = yr;
        y4 = 2*yy -2*y1 + yT + yrv;
		y3 = -3*yy + 3*y1 - 2*yT - yrv;

        // StepT arrives in drawing units; dividing by the chord length turns it into a parameter
        // step. A chord of 10 with StepT 0.5 gives a step of 0.05, about 20 samples.
        StepT = StepT / fLength;

		
		for (xT = 0; xT < 1; xT = xT + StepT)
		{
			Curve2.Next = new THLineData();

			Curve = Curve2.Next;
			Curve.x1 = x4 * xT * xT * xT + x3 * xT * xT + xr * xT + xx;
			Curve.y1 = y4 * xT * xT * xT + y3 * xT * xT + yr * xT + yy;
			Curve.Next = null;

			Curve2=Curve;
		}

        // The loop stops short of t = 1 because of floating step error, so the exact end point (t
        // = 1 gives the Point2 position) is always appended once.
        xT = 1;
        Curve2.Next = new THLineData();

		Curve = Curve2.Next;
		Curve.x1 = x4 * xT * xT * xT + x3 * xT * xT + xr * xT + xx;
		Curve.y1 = y4 * xT * xT * xT + y3 * xT * xT + yr * xT + yy;
		Curve.Next = null;

		return CurveHeader;

	}

// this function Calculates the fX and fY value of the Head THLineData variable
// 
        public bool DealWithScaleAndSmoothing(THLineData CurveHeader, double Scale, int Smoothing, double MaxD, bool Closed, double StepT)
        {
       
		THLineData Curve1, Curve2, Curve3;
		THLineData CurveProcess;
		THLineData CurveTemp;
		THLineData HLinePoints = new THLineData();     // a new porper for Math-Operation Struct
		
		TStraightLine oStraightLine = new TStraightLine();
		TStraightLine oStraightLineEF = new TStraightLine();
		
		double fDistance, fLimitDistance, fMaxDistance, fMaxX = 0, fMaxY = 0;
		bool HasBigDistance;


		// Duplicate removal also applies Scale to the coordinates, so it must run before tangents
		// and smoothing.
		if (DeleteDuplePoint(CurveHeader, Scale, Closed) < 2)
		{
			return false;
		}

		CalculatCurvesK(CurveHeader, Closed);

		// Curve and Smoothed points's value have been set.

		// smoothing the points
		for (Curve1 = CurveHeader.Next; Curve1 != null; Curve1 = Curve1.Next)
		{
			// Each segment whose Hermite sample bulges from the chord gets a new vertex, placed on
			// the perpendicular through the farthest sample.
			Curve2 = Curve1;
			CurveProcess = Curve2.Next;

			if (CurveProcess != null)
				if (GenerateAStraightLine(Curve2.x1, Curve2.y1, CurveProcess.x1, CurveProcess.y1, oStraightLine))
				{
					fMaxDistance = 0;
					Curve3 = HimetLine(Curve2, CurveProcess, StepT);   // Calculate the points that are picked 
																	// out to smoothing the OutLine.
					CurveTemp = Curve3.Next;
					for (CurveTemp = CurveTemp; CurveTemp != null; CurveTemp = CurveTemp.Next)
					{
                        fDistance = DistanceFromPointToStraightLine(CurveTemp.x1, CurveTemp.y1, oStraightLine);
                        if (fMaxDistance < fDistance)
						{
							fMaxDistance = fDistance;
							// Curve1 is reset to the segment start so that a point inserted below
							// goes right after it.
							Curve1 = Curve2;
							fMaxX = CurveTemp.x1;
							fMaxY = CurveTemp.y1;
                        }
					}

					// The bulge limit is a fraction MaxD of the chord; with chord 10 and MaxD 0.9
					// the limit is 9.
					fLimitDistance = Math.Sqrt((CurveProcess.x1 - Curve2.x1)*(CurveProcess.x1 - Curve2.x1) + (CurveProcess.y1-Curve2.y1)*(CurveProcess.y1-Curve2.y1));
					fLimitDistance = fLimitDistance * MaxD;

					// Smoothing 10 inserts points only when the bulge exceeds the limit; every
					// other level always inserts one.
					if (Smoothing == 10)
                        HasBigDistance = false;   // if Smoothing = 10 draw the canvas curve as POLYLINE;
					else 
                        HasBigDistance = true;

					if (fMaxDistance > fLimitDistance)
					{
						// The inserted point sits Smoothing/10 of the way from the chord toward
						// the bulge. With a bulge of 2 and Smoothing 5 it lands 1 unit off the
						// chord.
						fDistance = fLimitDistance * Smoothing / 10;
						HasBigDistance = true;
					}
					else
						fDistance = fMaxDistance * Smoothing / 10;

					if (HasBigDistance)
						if (fMaxDistance > 0.0001)
							if (GenerateACrossStraightLine(fMaxX, fMaxY, oStraightLine, oStraightLineEF))  // calculate EF,
								if (GetCrossPointofTwoStraightLine(HLinePoints, oStraightLine, oStraightLineEF))
								{ 
									//insert a new point in the Line.
									Curve1.Next = new THLineData();
									Curve2 = Curve1.Next;
									Curve2.Next = CurveProcess;

									Curve2.x1 = HLinePoints.x1 + (fMaxX - HLinePoints.x1) * fDistance / fMaxDistance;
									Curve2.y1 = HLinePoints.y1 + (fMaxY - HLinePoints.y1) * fDistance / fMaxDistance;
                                                                                                         
                                    // Advancing onto the inserted node makes the outer loop
                                    // continue with the original next vertex, so new points are
                                    // not smoothed again in this pass.
                                    Curve1 = Curve1.Next;
							      }
				}
		}
		// End of Smoothing the points

		CalculatCurvesK(CurveHeader, Closed);

		return true;
	}

// this function Calculate the Point of the crossing of StraightLine and straightlineEF
        public bool GetCrossPointofTwoStraightLine(THLineData HLinePointsF,
				      TStraightLine StraightLine, TStraightLine StraightLineEF)
        {
		// approve if High Point of points is crossed
		if (StraightLine.KisTooLarge)
			if (StraightLineEF.KisTooLarge)  // if both are High Points on Line, they are Probably the same
				return false;
			else
			{
				HLinePointsF.x1 = StraightLine.b;
				HLinePointsF.y1 = HLinePointsF.x1 * StraightLineEF.k + StraightLineEF.b;

				return true;
			}
		else if (StraightLineEF.KisTooLarge)
			{
				HLinePointsF.x1 = StraightLineEF.b;
				HLinePointsF.y1 = HLinePointsF.x1 * StraightLine.k + StraightLine.b;

				return true;
			}
			else if ( Math.Abs((StraightLine.k-StraightLineEF.k)) > 0.000001 )
			{
				HLinePointsF.x1 = (StraightLineEF.b-StraightLine.b)/(StraightLine.k-StraightLineEF.k);
				HLinePointsF.y1 = HLinePointsF.x1 * StraightLine.k+StraightLine.b;

				return true;
			}
			else return false;
		
	}

// Calculate the L equations
        public bool GenerateACrossStraightLine(double x, double y,
                             TStraightLine StraightLine, TStraightLine StraightLineEF)
        {
		// The perpendicular to a vertical line is horizontal through y; the perpendicular to a
		// horizontal one is vertical through x, stored as b with KisTooLarge set.
		if (StraightLine.KisTooLarge)
		{
			StraightLineEF.k=0;
			StraightLineEF.b=y;
			StraightLineEF.KisTooLarge=false;
		}
		else if ( Math.Abs(StraightLine.k) < 0.000001 )
		{
			StraightLineEF.k=0;
			StraightLineEF.b=x;
			StraightLineEF.KisTooLarge=true;
		}
  		else 
  		{
 			// Perpendicular slopes multiply to -1; b is chosen so that the line passes through (x,
 			// y).
 			StraightLineEF.k = -1/StraightLine.k;
 			StraightLineEF.b = y-StraightLineEF.k*x;
 			StraightLineEF.KisTooLarge=false;
		}
		return true;

	}

        // this function only Calculate the K of THLineData, x2 and y2 values.
        // if Closed == true, also generate the head(x2=p2, y2=p3)
        // if Closed == false, header's x2 = p2.x2 and y2=p2.y2.
        //  
        public void CalculatCurvesK(THLineData CurveHeader, bool Closed)
        {
		THLineData Curve1, CurveProcess, Curve3;

		// At least two nodes must exist; DeleteDuplePoint guarantees this before the call. The
		// first node's tangent points toward the second.
		Curve1 = CurveHeader.Next;
		CurveProcess = Curve1;
		Curve3 = Curve1.Next;

		CalculateK(CurveProcess, CurveProcess, Curve3);   // Calculate the K of Curve3, so that 
										// Header has two points x2, y2

		for (Curve1 = CurveHeader.Next; Curve1 != null; Curve1 = Curve1.Next)
		{
			CurveProcess = Curve1;
			Curve3 = CurveProcess.Next;
			if ( Curve3 != null)
			{
				THLineData CurveTemp = Curve3.Next;
				if (CurveTemp != null)
					CalculateK(CurveProcess, Curve3, CurveTemp);
				else
				{
					// For a closed outline the last vertex is followed by the second node, because
					// the first node repeats the last one. The head then copies that tangent so
					// the join is smooth.
					if (Closed)
					{
						CurveTemp=CurveHeader.Next;
						CurveTemp=CurveTemp.Next; //so that head node and this Node are closed
						CalculateK(CurveProcess, Curve3, CurveTemp);
						//three nodes are return to the first two point to calculate
						CurveTemp=CurveHeader.Next;
						CurveTemp.x2=Curve3.x2;
						CurveTemp.y2=Curve3.y2;
					}
					else CalculateK(CurveProcess, Curve3, Curve3);
					return;
				}
			}
		}
	}
	
        public void CalculateK(THLineData Point1, THLineData Point2, THLineData Point3)
        {
		// Calculate the formula of a L.  x1 and y1of Point3 is just used as a distant and slope of Point1.

		double fX, fY, fI;

  		// The tangent at Point2 is parallel to the chord Point1→Point3 (the Catmull-Rom style).
  		// When Point1 and Point3 coincide, a normal to Point1→Point2 is used instead.
  		fX = Point3.x1-Point1.x1;
  		fY = Point3.y1-Point1.y1;
  		fI = Math.Sqrt(fX*fX+fY*fY);
  		if (fI < 0.0000001)
  		{
  			// if fI < 0.0000001 this means that tow different points also have the same point.
  			// in this circumstanc, caculate the L Between point1 and point 2,no relatation to point3 
			fX=Point1.y1-Point2.y1;
			fY=Point2.x1-Point1.x1;
		}
		else
		{
			// Use Point1 and Point3 to caculate the slope and inserve slop Line of Point2
			fX=Point3.x1-Point1.x1;
			fY=Point3.y1-Point1.y1;
		}

		if (Math.Abs(fX) < 0.0000001)
		{
			if (Math.Abs(fY) < 0.0000001)
			{
				// A zero tangent is left when all three points coincide.
				Point2.x2=0;
				Point2.y2=0;
			}
			else
			{
				Point2.x2=0;
				Point2.y2=(fY)/Math.Abs((fY));
			}
		}
		else if (Math.Abs(fY)<0.0000001)
		{
          	Point2.x2=fX/Math.Abs((fX)); //set the value of smoothing points
  			Point2.y2=0;
		}
		else
		{
			fI = Math.Sqrt(fX*fX+fY*fY); //length of slope of the Line
		   
			Point2.x2=fX/fI;
			Point2.y2=fY/fI;
		}
		
	}

        // Delet the duple points of the canvas lines
        public int DeleteDuplePoint(THLineData CurveHeader, double Scale, bool Closed)
        {
		THLineData Curve1, CurveProcess;
		THLineData ProcessCurve = null;
		double fDistance;
		int i;

		Curve1 = CurveHeader.Next;

		i=0;

		// For each node, every later node within 1e-7 of it is unlinked, not only adjacent ones,
		// so a shape that revisits a position loses that repeat.
		for (Curve1 = Curve1; Curve1 != null; Curve1 = Curve1.Next)
		{
			i++;
			ProcessCurve = Curve1;
			CurveProcess = ProcessCurve.Next;
			while (CurveProcess != null)
			{
				fDistance = Math.Sqrt((Curve1.x1-CurveProcess.x1)*(Curve1.x1-CurveProcess.x1)
					+(Curve1.y1-CurveProcess.y1)*(Curve1.y1-CurveProcess.y1));

				if (fDistance < 0.0000001)
				{
                    ProcessCurve.Next = CurveProcess.Next;
					CurveProcess = ProcessCurve.Next;
				}
				else
				{
					ProcessCurve = CurveProcess;
					CurveProcess = CurveProcess.Next;
				}
			}

			// Scaling happens after the comparisons for this node; the later nodes are still
			// unscaled when they are compared, so the tolerance applies in unscaled units.
			Curve1.x1 = Curve1.x1*Scale;
			Curve1.y1 = Curve1.y1*Scale;
		}
		// A closed outline has its first point appended at the end unless it is already there, and
		// the count goes up by one.
		if (i > 1)
			if (Closed)
			{
				Curve1 = CurveHeader.Next;
				fDistance = Math.Sqrt((Curve1.x1-ProcessCurve.x1)*(Curve1.x1-ProcessCurve.x1)
					          +(Curve1.y1-ProcessCurve.y1)*(Curve1.y1-ProcessCurve.y1));

				if (fDistance > 0.0000001)
				{
					ProcessCurve.Next = new THLineData();
					ProcessCurve = ProcessCurve.Next;
					ProcessCurve.x1 = Curve1.x1;
					ProcessCurve.y1 = Curve1.y1;
					ProcessCurve.Next = null;

					i++;
				}
			}

        // The count is the number of distinct vertices, plus one when a closing point was added;
        // callers need at least 2.
        return i;

	}


        // set the display name of the font.
        public string WriteFontButton(int FontSize, string FontName)
        {
		string fs;

		// Maps point sizes to the traditional Chinese font size names; any other size is shown as
		// a plain number.
		switch (FontSize)
		{
			case 42:
				fs="(初号)";
				break;
			case 36:
				fs="(小号)";
				break;
			case 26:
				fs="(一号)";
				break;
			case 24:
				fs="(小一)";
				break;
			case 22:
				fs="(二号)";
				break;
			case 18:
				fs="(小二)";
				break;
			case 16:
				fs="(三号)";
				break;
			case 15:
				fs="(小三)";
				break;
			case 14:
				fs="(四号)";
				break;
			case 12:
				fs="(小四)";
				break;
			case 11:
				fs="(五号)";
				break;
			case 9:
				fs="(小五)";
				break;
			case 8:
				fs="(六号)";
				break;
			case 7:
				fs="(小六)";
				break;
			case 5:
				fs="(七号)";
				break;
			default:
                fs = FontSize.ToString();
				break;
			}
		return FontName+fs;

	}


        // Delete PointData and all connect Details data.
        public TSettlementPointData DeletePointData(TSettlementPointData pName)
        {
        return null;
	}

        // Get a settlement Point
        public SettlementPoints GetASettlementPoints(Building B, string pName)
        {
            if (B == null)
            {
                return null;
            }

            SettlementPoints pPoints = B.SNext;
            // The loop leaves pPoints null when no name matches, so null means not found.
            for (pPoints = pPoints; pPoints != null; pPoints = pPoints.Next)
            {
                if (FromBytesToString(pPoints.ThisData.PointsName1) == pName)
                {
                    break;
                }
            }

            return pPoints;
        }

        // Delete a List of DataDeails
        public PointsDataDetail DeleteDataDetail(PointsDataDetail pDetail)
        {
		  return null;
	}

        // Copy PointsDataDetail to TSettlementPointData
        public TSettlementPointData FromDataDetailToTSettlementPointData(PointsDataDetail pDetail, int iUnitS)
        {
	    TSettlementPointData TSetData = new TSettlementPointData();

	    TSetData.Next = null;

	    TSettlementPointData TSetDataProcess = TSetData;

        while (pDetail != null)
        {
            // fTotalS values of 99999990 or more mark missing readings and are skipped.
            if (pDetail.ThisData.fTotalS < 99999990.0)
            {
	    	TSetDataProcess.Next = new TSettlementPointData();
	    	TSetDataProcess = TSetDataProcess.Next;
		    TSetDataProcess.Next = null;

		    TSetDataProcess.ThisData.TimesN=pDetail.ThisData.TimesN;
		    TSetDataProcess.ThisData.Year=pDetail.ThisData.Year;
		    TSetDataProcess.ThisData.Month=pDetail.ThisData.Month;
            TSetDataProcess.ThisData.Day = pDetail.ThisData.Day;
            TSetDataProcess.ThisData.cHour = pDetail.ThisData.cHour;
            TSetDataProcess.ThisData.cMinute = pDetail.ThisData.cMinute;
            TSetDataProcess.ThisData.ymdhm = pDetail.ThisData.ymdhm;
            TSetDataProcess.ThisData.Height = pDetail.ThisData.fHeight;
            // fUnitParameter converts the stored settlement into the display unit chosen by
            // iUnitS.
            TSetDataProcess.ThisData.H = pDetail.ThisData.fTotalS * fUnitParameter[iUnitS];
            TSetDataProcess.ThisData.bThisS = pDetail.ThisData.bThisS;
            TSetDataProcess.ThisData.ThisXY = pDetail.ThisData.fThisSubS * fUnitParameter[iUnitS];
            TSetDataProcess.ThisData.Loads = pDetail.ThisData.fLoads;
            TSetDataProcess.ThisData.Speed = 0;
            TSetDataProcess.ThisData.Buffer=0;
			}
			pDetail=pDetail.Next;
		}
        return TSetData.Next;
	}

        // Copy PointsDataDetail to DataDetail, PointDataDetail is named Error after the Process
        public PointsDataDetail FromDataDetailToDataError(PointsDataDetail pDetailF, PointsDataDetail pDetailS, int iUnitS)
        {
		double ffThisS = 0;
		double ffThisSS = 0;

		PointsDataDetail pDetailE = new PointsDataDetail();
		PointsDataDetail pDetailEProcess;
        PointsDataDetail pDetailToReturn = pDetailE;

		pDetailE.Next=null;

		pDetailEProcess=pDetailE;

		bool First = false;
		
		// TimesN -10 on the dummy head makes sure no first record looks like a consecutive round
		// when the per-round difference is computed.
		pDetailToReturn.ThisData.TimesN=-10;

        // Both lists must be sorted by ymdhm: a merge walk advances whichever side has the earlier
        // time, and only times within 0.5 are paired.
        while (pDetailF != null && pDetailS != null)
		{
            if (TwoDoublesCmp(pDetailF.ThisData.ymdhm, pDetailS.ThisData.ymdhm,0.5)==0)
				{
                if (pDetailF.ThisData.fTotalS < 99999990.0 && pDetailS.ThisData.fTotalS < 99999990.0)
				{
					// The first valid pair sets the baseline, so every difference is relative to
					// the first common round and starts at 0.
					if (!First)
					{
						ffThisSS=pDetailF.ThisData.fTotalS;
						ffThisS=pDetailS.ThisData.fTotalS;
						First=true;
					}

					pDetailEProcess.Next=new PointsDataDetail();
					pDetailEProcess=pDetailEProcess.Next;
					pDetailEProcess.Next=null;

                    pDetailEProcess.ThisData.TimesN = pDetailF.ThisData.TimesN;
                    pDetailEProcess.ThisData.Year = pDetailF.ThisData.Year;
                    pDetailEProcess.ThisData.Month = pDetailF.ThisData.Month;
                    pDetailEProcess.ThisData.Day = pDetailF.ThisData.Day;
                    pDetailEProcess.ThisData.cHour = pDetailF.ThisData.cHour;
                    pDetailEProcess.ThisData.cMinute = pDetailF.ThisData.cMinute;
                    pDetailEProcess.ThisData.ymdhm = pDetailF.ThisData.ymdhm;

                    pDetailEProcess.ThisData.fHeight = (pDetailF.ThisData.fHeight + pDetailS.ThisData.fHeight) / 2;
                    pDetailEProcess.ThisData.fTotalS = (pDetailF.ThisData.fTotalS - ffThisSS - (pDetailS.ThisData.fTotalS - ffThisS)) * fUnitParameter[iUnitS];

                    pDetailEProcess.ThisData.TotalDays = pDetailF.ThisData.TotalDays;

                    // The 99999999 sentinels mark "no per-round value"; they are replaced only
                    // when the previous kept record is the immediately preceding round.
                    pDetailEProcess.ThisData.fThisSubS = 99999999.0;
                    pDetailEProcess.ThisData.ThisDays = -99999999;

                    if (pDetailToReturn.ThisData.TimesN + 1 == pDetailEProcess.ThisData.TimesN)
                    {
                        pDetailEProcess.ThisData.fThisSubS = pDetailEProcess.ThisData.fTotalS - pDetailToReturn.ThisData.fTotalS;
                        pDetailEProcess.ThisData.ThisDays = pDetailEProcess.ThisData.TotalDays - pDetailToReturn.ThisData.TotalDays;
                    }


                    pDetailToReturn = pDetailEProcess;
					}
				pDetailF=pDetailF.Next;
				pDetailS=pDetailS.Next;
			}
			else
			{
                if (TwoDoublesCmp(pDetailF.ThisData.ymdhm, pDetailS.ThisData.ymdhm,0.5) > 0)
					pDetailS=pDetailS.Next;
				else
					pDetailF=pDetailF.Next;
			}
		}
        // Unlike the sibling method, the dummy head is returned, so callers must skip it.
        return pDetailE;
	}

        // Copy PointsDataDetail to TSettlementPointData, PointDataDetail is named Error after the Process
        public TSettlementPointData FromDataDetailToTSettlementPointDataError(PointsDataDetail pDetailF,
                                                                  PointsDataDetail pDetailS, 
                                                                  int iUnitS)
        {
		double ffThisS=0;
		double ffThisSS=0;

		TSettlementPointData	TSetData = new TSettlementPointData();
		TSettlementPointData	TSetDataProcess;
		TSettlementPointData TSetDataR = TSetData;

		TSetData.Next=null;

		TSetDataProcess=TSetData;

		bool bfirstF=false;

		TSetDataR.ThisData.TimesN=-10;

		while (pDetailF != null && pDetailS != null)
		{
            if (TwoDoublesCmp(pDetailF.ThisData.ymdhm, pDetailS.ThisData.ymdhm, 0.5) == 0)
			{
                if (pDetailF.ThisData.fTotalS < 99999990.0 && pDetailS.ThisData.fTotalS < 99999990.0)
				{
					if (!bfirstF)
					{
						ffThisSS=pDetailF.ThisData.fTotalS;
						ffThisS=pDetailS.ThisData.fTotalS;
						bfirstF=true;
					}
					
					TSetDataProcess.Next = new TSettlementPointData();
					TSetDataProcess=TSetDataProcess.Next;
					TSetDataProcess.Next=null;

                    TSetDataProcess.ThisData.TimesN = pDetailF.ThisData.TimesN;
                    TSetDataProcess.ThisData.Year = pDetailF.ThisData.Year;
                    TSetDataProcess.ThisData.Month = pDetailF.ThisData.Month;
                    TSetDataProcess.ThisData.Day = pDetailF.ThisData.Day;
                    TSetDataProcess.ThisData.cHour = pDetailF.ThisData.cHour;
                    TSetDataProcess.ThisData.cMinute = pDetailF.ThisData.cMinute;
                    TSetDataProcess.ThisData.ymdhm = pDetailF.ThisData.ymdhm;

                    TSetDataProcess.ThisData.Height = pDetailF.ThisData.fHeight - pDetailS.ThisData.fHeight;
                    TSetDataProcess.ThisData.H = (pDetailF.ThisData.fTotalS - ffThisSS - (pDetailS.ThisData.fTotalS - ffThisS)) * fUnitParameter[iUnitS];

                    TSetDataProcess.ThisData.ThisXY = 99999999.0;
                    // ThisXY holds the change since the last kept record only when its round
                    // number is exactly one less; otherwise the 99999999 sentinel stays.
                    if (TSetDataR.ThisData.TimesN + 1 == TSetDataProcess.ThisData.TimesN)
                        TSetDataProcess.ThisData.ThisXY = TSetDataProcess.ThisData.H - TSetDataR.ThisData.H;
					TSetDataProcess.ThisData.Loads=(pDetailF.ThisData.fLoads+pDetailS.ThisData.fLoads)/2;
					TSetDataProcess.ThisData.Speed=0;
                    TSetDataProcess.ThisData.Buffer = pDetailF.ThisData.fHeight - pDetailS.ThisData.fHeight;

                    TSetDataR = TSetDataProcess;
				}
				pDetailF=pDetailF.Next;
				pDetailS=pDetailS.Next;
			}
			else
			{
                if (TwoDoublesCmp(pDetailF.ThisData.ymdhm, pDetailS.ThisData.ymdhm, 0.5) > 0)
					pDetailS=pDetailS.Next;
				else
					pDetailF=pDetailF.Next;
			}
		}
        return TSetData.Next;

    }

        // Get Days between Total Measure and This Measure and Calculate datas of TSettlementPointData
        public void CalCulateDays(TSettlementPointData PointData, TMapParameters MapPs)
        {
            // Elapsed days are measured from the first survey round in TimesDate; that list must
            // be non-empty.
            for (TSettlementPointData p = PointData.Next; p != null; p = p.Next)
            {
                p.ThisData.Days = TwoDays(true,
                                           p.ThisData.Year,
                                           p.ThisData.Month,
                                           p.ThisData.Day,
                                           p.ThisData.cHour,
                                           p.ThisData.cMinute,
                                           MapPs.TimesDate.Next.ThisTD.Year,
                                           MapPs.TimesDate.Next.ThisTD.Month,
                                           MapPs.TimesDate.Next.ThisTD.Day,
                                           MapPs.TimesDate.Next.ThisTD.cHour,
                                           MapPs.TimesDate.Next.ThisTD.cMinute);
														
            }
	    
        }

        // Get from day and to day of the map, all values are set in TMapParameters
        public bool GetFromDayAndToDay(TMapParameters MapPs)
        {
            int i;

            // All three five-element date arrays are cleared first so that a round that is not
            // found leaves year 0, which is tested below.
            for (i = 0; i < 5; i++)
            {
                MapPs.iStartHDay[i] = 0;
                MapPs.iFromDay[i] = 0;
                MapPs.iToDay[i] = 0;
            }

            if (MapPs.TimesDate == null) return false;

            for (TTimesDate p = MapPs.TimesDate.Next; p != null; p = p.Next)
            {
                if (p.ThisTD.TimesN == MapPs.iStartHTimes)
                {
                    MapPs.iStartHDay[0] = p.ThisTD.Year;
                    MapPs.iStartHDay[1] = p.ThisTD.Month;
                    MapPs.iStartHDay[2] = p.ThisTD.Day;
                    MapPs.iStartHDay[3] = p.ThisTD.cHour;
                    MapPs.iStartHDay[4] = p.ThisTD.cMinute;
                }

                if (p.ThisTD.TimesN == MapPs.iFromTimes)
                {
                    MapPs.iFromDay[0] = p.ThisTD.Year;
                    MapPs.iFromDay[1] = p.ThisTD.Month;
                    MapPs.iFromDay[2] = p.ThisTD.Day;
                    MapPs.iFromDay[3] = p.ThisTD.cHour;
                    MapPs.iFromDay[4] = p.ThisTD.cMinute;

                }

                if (p.ThisTD.TimesN == MapPs.iToTimes)
                {
                    MapPs.iToDay[0] = p.ThisTD.Year;
                    MapPs.iToDay[1] = p.ThisTD.Month;
                    MapPs.iToDay[2] = p.ThisTD.Day;
                    MapPs.iToDay[3] = p.ThisTD.cHour;
                    MapPs.iToDay[4] = p.ThisTD.cMinute;
                }


            }

            // The method fails unless the start, from and to rounds were all found, judged by a
            // non-zero year.
            if (MapPs.iFromDay[0] == 0 || MapPs.iToDay[0] == 0 || MapPs.iStartHDay[0] == 0) return false;
            return true;
	
	
        }

        // ReWrite the map notes data
        public void ResetSettlementNotes(TMapParameters MapPs)
        {
            SetAMapNotes(MapPs.TMap_H, 0, 0, " ", null, 0);
            SetAMapNotes(MapPs.TMap_MaxH, 0, 0, " ", null, 0);
            SetAMapNotes(MapPs.TMap_MaxTimeH, 0, 0, " ", null, 0);
            SetAMapNotes(MapPs.TMap_LastTimesH, 0, 0, " ", null, 0);

            SetAMapNotes(MapPs.TMap_HSpeed, 0, 0, " ", null, 0);
            SetAMapNotes(MapPs.TMap_MaxHSpeed, 0, 0, " ", null, 0);
            SetAMapNotes(MapPs.TMap_MaxTimeHSpeed, 0, 0, " ", null, 0);
            SetAMapNotes(MapPs.TMap_LastTimesHSpeed, 0, 0, " ", null, 0);

            SetAMapNotes(MapPs.TMap_HTitl, 0, 0, " ", null, 0);
            SetAMapNotes(MapPs.TMap_MaxHTitl, 0, 0, " ", null, 0);
            SetAMapNotes(MapPs.TMap_MaxTimeHTitl, 0, 0, " ", null, 0);
            SetAMapNotes(MapPs.TMap_LastTimesHTitl, 0, 0, " ", null, 0);
        }


    }
}
