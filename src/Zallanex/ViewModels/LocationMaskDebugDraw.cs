/*
 * Draws a movement mask as an isometric diamond grid. Setting Mask or PixelsPerUnit rebuilds two
 * things: a point-filtered alpha texture with one texel per cell, and a mesh with one quad per
 * cell. OnAwake loads the grid material and makes sure a renderer and filter exist. Rebuilding
 * writes to both, so it relies on that setup having run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalriTec.Mvvm;
using Zallanex.DataLayer.Amf;

namespace Zallanex.ViewModels
{
	public class LocationMaskDebugDraw : ViewModelBase
	{
		MovementMask mask_;
		public Material gridMaterial;
		float pixelsPerUnit_;
		/// <summary>
		/// Width and height are overwritten from the mask on every rebuild, and the cell sizes are
		/// derived from them.
		/// </summary>
		public float width, height, cellWidth, cellHeight;

		MeshRenderer meshRenderer_;
		MeshFilter meshFilter_;



		public LocationMaskDebugDraw()
		{ }

		public MovementMask Mask {
			get { return mask_; }
			set {
				mask_ = value;
				UpdateMesh_();
			}
		}
		public float PixelsPerUnit {
			get { return pixelsPerUnit_; }
			set {
				pixelsPerUnit_ = value;
				UpdateMesh_();
			}

		}

		private void CreateMovableTexture_()
		{
			// The texture has one pixel per cell, xMax wide and yMax high.
			Texture2D movableTexture = new Texture2D(Mask.xMax, Mask.yMax, TextureFormat.Alpha8, false);
			movableTexture.filterMode = FilterMode.Point;
			movableTexture.wrapMode = TextureWrapMode.Repeat;
			// Only the first subdivs by subdivs cells are written. Filled cells get alpha 0 and
			// all others get alpha 1.
			for (int x = 0; x < Mask.subdivs; x++){
				for (int y = 0; y < Mask.subdivs; y++){
					movableTexture.SetPixel(x, y, Mask.fills[x, y] ? new Color(0,0,0,0) : new Color(0.0f, 0.0f, 0.0f, 1.0f) );
				}
			}
			movableTexture.Apply();

			gridMaterial.SetTexture("_MainTex", movableTexture);

			// The colour integer is split into bytes. Bytes 2, 1 and 3 become red, green and blue,
			// and alpha is fixed at 0.35.
			byte[] cBytes = BitConverter.GetBytes(Mask.color);
			gridMaterial.SetColor("_Color", new Color(cBytes[2]/255f, cBytes[1]/255f, cBytes[3]/255f, 0.35f));
			gridMaterial.SetColor("_LineColor", new Color(1f, 1f, 1f, 1f));
			gridMaterial.SetFloat("_LineWidth", 0.015f);
		}

		private void UpdateMesh_()
		{
			// Without a mask nothing is rebuilt, so setting PixelsPerUnit first only stores the
			// value.
			if( Mask == null ){
				return;
			}
			CreateMovableTexture_();
			CreateMovableMesh_();
		}

		private void CreateMovableMesh_()
		{
			// For example, a mask 100 wide at 2 pixels per unit with xMax 10 gives a width of 200
			// and a cellWidth of 20.
			width = Mask.width * PixelsPerUnit;
			height = Mask.height * PixelsPerUnit;


			var vertices = new List<Vector3>();
			var tris = new List<int>();
			var uv = new List<Vector2>();
			var uv1 = new List<Vector2>();
			cellWidth = width/Mask.xMax;
			cellHeight = height/Mask.yMax;

			float hWidth = cellWidth / 2;
			float hHeight = cellHeight / 2;
			float offX = 0;
			float offY = height / 2;
			float uvx = 1.0f/Mask.xMax;
			float uvy = 1.0f/Mask.yMax;

			for (int x = 0; x < Mask.xMax; x++){
				// Across both loops, the left corner of cell (x, y) lands at x = (x+y)·hWidth and
				// y = -height/2 + (y-x)·hHeight. With cellWidth 20 and cellHeight 10, cell (1, 2)
				// starts at x = 30 and y = -height/2 + 5, which produces the diamond layout.
				offX= x * hWidth;
				for (int y = 0; y < Mask.yMax; y++){
					offY = -height/2 + y * hHeight - x * hHeight;
					int idx = vertices.Count;
					// Each cell gets two triangles, 0-1-2 and 0-2-3, over its left, top, right and
					// bottom corners.
					tris.Add(idx+0);
					tris.Add(idx+1);
					tris.Add(idx+2);
					tris.Add(idx+0);
					tris.Add(idx+2);
					tris.Add(idx+3);



					float p11x = offX + 0, p11y = offY + 0;
					float p12x = offX + hWidth, p12y = offY + hHeight;
					float p21x = offX + cellWidth, p21y = offY + 0;
					float p22x = offX + hWidth, p22y = offY - hHeight;
					offX += hWidth;
					vertices.Add(new Vector3(p11x,p11y));
					vertices.Add(new Vector3(p12x,p12y));
					vertices.Add(new Vector3(p21x,p21y));
					vertices.Add(new Vector3(p22x,p22y));


					// The uv coordinates map each quad onto its own texel, so texel (x, y) colours
					// cell (x, y). The uv1 coordinates span 0 to 1 across every quad, whatever its
					// position.
					float ux = x * uvx, uy = y * uvy;
					float vx = (x+1) * uvx, vy = (y+1) * uvy;

					uv.Add(new Vector2( ux, uy));
					uv.Add(new Vector2( ux, vy));
					uv.Add(new Vector2( vx, vy));
					uv.Add(new Vector2( vx, uy));

					Vector2 auv1 = new Vector2(0, 0),
						buv1 = new Vector2(0, 1),
						cuv1 = new Vector2(1, 1),
						duv1 = new Vector2(1, 0);
					uv1.Add(auv1);
					uv1.Add(buv1);
					uv1.Add(cuv1);
					uv1.Add(duv1);
				}
			}

			var mesh = new Mesh();
			mesh.name = "Movement grid";
			mesh.vertices = vertices.ToArray();
			mesh.triangles = tris.ToArray();
			mesh.uv = uv.ToArray();
			mesh.uv1 = uv1.ToArray();
			mesh.RecalculateNormals();
			meshFilter_.mesh = mesh;
			mesh.RecalculateBounds();
		}

		// Use this for initialization
		protected override void OnAwake ()
		{
			meshRenderer_ = GetComponent<MeshRenderer>();
			// Without a renderer, both a renderer and a filter are added. Otherwise the existing
			// MeshFilter is fetched, and rebuilding needs it to be there.
			if( meshRenderer_ == null ){
				this.meshRenderer_ = gameObject.AddComponent<MeshRenderer>();
				this.meshFilter_ = gameObject.AddComponent<MeshFilter>();
			} else {
				this.meshFilter_ = GetComponent<MeshFilter>();
			}
			meshRenderer_.castShadows = false;
			meshRenderer_.receiveShadows= false;
			// This replaces any material assigned beforehand.
			gridMaterial = Resources.Load<Material>("Shaders/GridMaterial");

			meshRenderer_.material = gridMaterial;
			meshRenderer_.sortingOrder = 0;
			// Writes the field rather than the property, so no rebuild is triggered here.
			pixelsPerUnit_ = 1f;
		}
	}
}
