// Stand-in for the Perlin noise helper: gradient noise on a lattice of pseudo-random corner gradients,
// smooth in its input.
using System;
using System.Linq;

namespace Util {

	public static class Noise {

		static readonly int[] lattice = MakeLattice();

		// A value in [0, 1] that changes smoothly with x, y and z.
		public static float GetNoise(double x, double y, double z) {
			int ix = (int)Math.Floor(x), iy = (int)Math.Floor(y), iz = (int)Math.Floor(z);
			double fx = x - ix, fy = y - iy, fz = z - iz;
			double sum = 0;
			for (int corner = 0; corner < 8; corner++) {
				int cx = corner & 1, cy = (corner >> 1) & 1, cz = corner >> 2;
				int h = lattice[lattice[lattice[(ix + cx) & 255] + ((iy + cy) & 255)] + ((iz + cz) & 255)];
				// One of the eight directions to the corners of a cube, so no axis is left flat.
				double dot = ((h & 1) == 0 ? 1 : -1) * (fx - cx) + ((h & 2) == 0 ? 1 : -1) * (fy - cy) + ((h & 4) == 0 ? 1 : -1) * (fz - cz);
				sum += dot * Weight(fx, cx) * Weight(fy, cy) * Weight(fz, cz);
			}
			return (float)Math.Clamp((sum + 1) / 2, 0, 1);
		}

		// The eased share of a corner along one axis.
		static double Weight(double f, int c) {
			double s = f * f * f * (f * (f * 6 - 15) + 10);
			return c == 1 ? s : 1 - s;
		}

		static int[] MakeLattice() {
			var random = new System.Random(7);
			var order = Enumerable.Range(0, 256).OrderBy(i => random.Next()).ToArray();
			return Enumerable.Range(0, 512).Select(i => order[i & 255]).ToArray();
		}
	}
}
