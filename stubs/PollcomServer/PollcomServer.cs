// Stand-in for the PC-side Pollcom transfer server: the program that the handheld's Pollcom
// library (src/FpollExecute) talks to over TCP. The real server is not available; this one is
// written from the client's side of the protocol and does the real work on the one folder it serves.
// It is its own console program, not part of StockInPDA.exe.
//   usage: PollcomServer <port> <folder> [-mode0] [-logins:login1,login2]
//   It listens on 127.0.0.1:<port>. A remote path "X:\a\b" or "\\poste\a\b" is <folder>/a/b.
//   -mode0 keeps the first form of the protocol (1-byte lengths, 200-byte frames); otherwise the
//   opening frame gives a version and the session uses 2-byte lengths and the client's frame size.
//   -logins: only these logins are accepted, any other gets the "71" refusal.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PollcomServer
{
	internal static class Program
	{
		internal static string Racine;
		internal static bool Mode0;
		internal static string[] Logins;
		/* dernier etat de chaque station, rendu par une trame I (1 = ordre non termine) */
		internal static readonly Dictionary<byte, byte> DernierEtat = new Dictionary<byte, byte>();

		static int Main(string[] args)
		{
			int port;
			if (args.Length < 2 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: PollcomServer <port> <folder> [-mode0] [-logins:login1,login2]");
				return 1;
			}
			Racine = Path.GetFullPath(args[1]);
			Directory.CreateDirectory(Racine);
			for (int i = 2; i < args.Length; i++)
			{
				if (args[i] == "-mode0")
					Mode0 = true;
				else if (args[i].StartsWith("-logins:"))
					Logins = args[i].Substring(8).Split(',');
			}
			TcpListener ecoute = new TcpListener(IPAddress.Loopback, port);
			ecoute.Start();
			Console.WriteLine("PollcomServer listening on 127.0.0.1:" + port + ", folder " + Racine);
			while (true)
			{
				Socket s = ecoute.AcceptSocket();
				new Thread(() => new Seance(s).Traiter()) { IsBackground = true }.Start();
			}
		}
	}

	/* une connexion d'un terminal */
	internal sealed class Seance
	{
		static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
		readonly Socket sock;
		readonly byte[] tampon = new byte[4096];
		int tpos, tnb;
		int modef;                  /* 0: longueur sur 1 octet, 1: sur 2 octets (hi*255+lo) */
		int maxdata = 200;          /* octets de donnees par trame */
		byte station;
		byte[] derniere = new byte[0];  /* derniere trame envoyee, renvoyee sur N */
		byte[] envoi;               /* fichier lu par le terminal (ordre R du script) */
		int envoiPos;
		MemoryStream recu;          /* fichier envoye par le terminal (ordre E du script) */
		int recuTaille;
		byte recuEtat;
		string recuChemin;

		internal Seance(Socket s)
		{
			sock = s;
		}

		internal void Traiter()
		{
			try
			{
				if (Connexion())
					Boucle();
			}
			catch (Exception e)
			{
				Console.WriteLine("station " + station + ": " + e.Message);
			}
			finally
			{
				try
				{
					sock.Shutdown(SocketShutdown.Send);
					while (LireOctet(1000) >= 0) { }
				}
				catch (Exception) { }
				sock.Close();
			}
		}

		/* P de bienvenue, A login, P accord ou refus, echange A */
		bool Connexion()
		{
			byte sta;
			char mode;
			byte[] d;
			Envoyer(0, 'P', Program.Mode0 ? null : Latin1.GetBytes("1.01"));
			if (!LireTrame(6000, out sta, out mode, out d) || mode != 'A')
				return false;
			/* login,version,taille des donnees,guid */
			string[] champs = Latin1.GetString(d).Split(',');
			int m;
			if (!Program.Mode0 && champs.Length > 2 && int.TryParse(champs[2], out m) && m > 0)
			{
				modef = 1;
				maxdata = m;
			}
			station = sta;
			if (Program.Logins != null && Array.IndexOf(Program.Logins, champs[0]) < 0)
			{
				Console.WriteLine("station " + station + ": login refused: " + champs[0]);
				Envoyer(station, 'P', Latin1.GetBytes("71Login inconnu : " + champs[0]));
				return false;
			}
			Envoyer(station, 'P', null);
			if (!LireTrame(6000, out sta, out mode, out d) || mode != 'A')
				return false;
			Envoyer(station, 'A', null);
			Console.WriteLine("station " + station + ": connected, login " + champs[0]);
			return true;
		}

		void Boucle()
		{
			byte sta;
			char mode;
			byte[] d;
			while (LireTrame(120000, out sta, out mode, out d))
			{
				switch (mode)
				{
					case '?':
						/* trame invalide: on vide l'entree et on demande la repetition */
						while (LireOctet(300) >= 0) { }
						sock.Send(Trame(station, 'N', new byte[0]));
						break;
					case 'N':
						sock.Send(derniere);
						break;
					case 'P':
					case 'S':
						Console.WriteLine("station " + station + ": end " + mode);
						return;
					case 'F':
						envoi = null;
						recu = null;
						Envoyer(station, 'A', null);
						break;
					case 'I':
						Envoyer(station, 'I', new byte[] { Etat() });
						break;
					case 'E':
						OrdreE(d);
						break;
					case 'R':
						OrdreR(d);
						break;
					default:
						Envoyer(station, 'A', null);
						break;
				}
			}
		}

		/* trame E: en-tete d'une lecture de fichier ou d'une commande distante, ou demande de la trame suivante */
		void OrdreE(byte[] d)
		{
			int taille;
			byte etat, r;
			string[] noms;
			if (d.Length == 0 && envoi != null)
			{
				int n = Math.Min(maxdata, envoi.Length - envoiPos);
				byte[] t = new byte[n];
				Array.Copy(envoi, envoiPos, t, 0, n);
				envoiPos += n;
				if (envoiPos >= envoi.Length)
				{
					envoi = null;
					Etat(0);
				}
				Envoyer(station, 'E', t);
				return;
			}
			envoi = null;
			if (!LireEntete(d, out taille, out etat, out noms))
			{
				Envoyer(station, 'E', Entete(0, 3));
				return;
			}
			etat = (byte)(etat & 0x7F);
			if (etat < 2 || etat >= 8)
			{
				byte[] contenu = Contenu(noms, out r);
				Console.WriteLine("station " + station + ": send " + noms[1] + "\\" + noms[0] + " -> " + r);
				Etat(r);
				if (r != 0)
				{
					Envoyer(station, 'E', Entete(0, r));
					return;
				}
				if (contenu.Length > 0)
				{
					envoi = contenu;
					envoiPos = 0;
					Etat(1);
				}
				string a = Chemin(noms[1], noms[0]);
				Envoyer(station, 'E', Entete(contenu.Length, (byte)(File.Exists(a) && (File.GetAttributes(a) & FileAttributes.ReadOnly) != 0 ? 0x80 : 0)));
				return;
			}
			r = Commande(etat, noms);
			Console.WriteLine("station " + station + ": command " + etat + " " + noms[1] + "\\" + noms[0] + " -> " + r);
			Etat(r);
			Envoyer(station, 'E', Entete(0, r));
		}

		/* contenu du fichier demande; POLLINFO.DHA donne la date et l'heure, POLLINFO.REP la liste du repertoire */
		byte[] Contenu(string[] noms, out byte r)
		{
			r = 0;
			string nom = noms[0].ToUpperInvariant();
			if (nom == "POLLINFO.DHA")
				return Latin1.GetBytes(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
			if (nom == "POLLINFO.REP")
			{
				DirectoryInfo rep = new DirectoryInfo(Chemin(noms[1]));
				if (!rep.Exists)
				{
					r = 2;
					return null;
				}
				/* comme un repertoire Windows, la liste d'un repertoire existant commence par "." et ".." */
				StringBuilder liste = new StringBuilder();
				liste.Append("D,0," + rep.LastWriteTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "$.\r\n");
				liste.Append("D,0," + (rep.Parent ?? rep).LastWriteTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "$..\r\n");
				foreach (DirectoryInfo sr in rep.GetDirectories())
					liste.Append("D,0," + sr.LastWriteTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "$" + sr.Name + "\r\n");
				foreach (FileInfo f in rep.GetFiles())
					liste.Append("F," + f.Length + "," + f.LastWriteTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "$" + f.Name + "\r\n");
				return Latin1.GetBytes(liste.ToString());
			}
			string a = Chemin(noms[1], noms[0]);
			if (!File.Exists(a))
			{
				r = 2;
				return null;
			}
			try
			{
				return File.ReadAllBytes(a);
			}
			catch (Exception)
			{
				r = 3;
				return null;
			}
		}

		/* 2 copie, 3 renomme, 4 execute, 5 test de presence, 6 efface, 7 ajoute A a B; 0 ok, 2 fichier absent, 3 echec */
		byte Commande(byte etat, string[] noms)
		{
			string a = Chemin(noms[1], noms[0]);
			try
			{
				if (etat == 5)
					return (byte)(File.Exists(a) ? 0 : 2);
				if (etat == 6)
				{
					if (File.Exists(a))
					{
						File.SetAttributes(a, FileAttributes.Normal);
						File.Delete(a);
					}
					return 0;
				}
				if (!File.Exists(a))
					return 2;
				string b;
				switch (etat)
				{
					case 2:
						b = Chemin(noms[3], noms[2]);
						Directory.CreateDirectory(Path.GetDirectoryName(b));
						File.Copy(a, b, true);
						return 0;
					case 3:
						b = Chemin(noms[1], noms[2]);
						if (File.Exists(b))
							File.Delete(b);
						File.Move(a, b);
						return 0;
					case 4:
						/* noms: programme, son repertoire, parametres, repertoire de travail */
						ProcessStartInfo si = new ProcessStartInfo(a, noms[2]) { UseShellExecute = false, WorkingDirectory = Chemin(noms[3]) };
						Directory.CreateDirectory(si.WorkingDirectory);
						using (Process p = Process.Start(si))
							p.WaitForExit(10000);
						return 0;
					case 7:
						b = Chemin(noms[3], noms[2]);
						Directory.CreateDirectory(Path.GetDirectoryName(b));
						byte[] x = File.ReadAllBytes(a);
						using (FileStream f = new FileStream(b, FileMode.Append))
							f.Write(x, 0, x.Length);
						return 0;
				}
			}
			catch (Exception)
			{
			}
			return 3;
		}

		/* trame R: en-tete d'un fichier envoye par le terminal, puis ses donnees; '#' apres la derniere */
		void OrdreR(byte[] d)
		{
			byte r;
			string[] noms;
			if (recu != null)
			{
				recu.Write(d, 0, d.Length);
				if (recu.Length < recuTaille)
				{
					Envoyer(station, 'R', null);
					return;
				}
				r = Ecrire();
				Envoyer(station, 'R', r == 0 ? new byte[] { (byte)'#' } : null);
				return;
			}
			if (!LireEntete(d, out recuTaille, out recuEtat, out noms))
			{
				Envoyer(station, 'R', Entete(0, 3));
				return;
			}
			recuChemin = Chemin(noms[1], noms[0]);
			recu = new MemoryStream();
			Etat(1);
			if (recuTaille > 0)
			{
				Envoyer(station, 'R', Entete(0, 0));
				return;
			}
			r = Ecrire();
			Envoyer(station, 'R', Entete(0, r));
		}

		/* etat 0 remplace le fichier, 1 ajoute; bit 0x80 lecture seule */
		byte Ecrire()
		{
			byte r = 0;
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(recuChemin));
				byte etat = (byte)(recuEtat & 0x7F);
				using (FileStream f = new FileStream(recuChemin, etat == 1 || etat == 9 ? FileMode.Append : FileMode.Create))
					recu.WriteTo(f);
				if ((recuEtat & 0x80) != 0)
					File.SetAttributes(recuChemin, FileAttributes.ReadOnly);
			}
			catch (Exception)
			{
				r = 3;
			}
			Console.WriteLine("station " + station + ": received " + recuChemin + " (" + recu.Length + " bytes) -> " + r);
			recu = null;
			Etat(r);
			return r;
		}

		/* "X:\a\b" ou "\\poste\a\b" (et le nom de fichier) -> <dossier>/a/b */
		static string Chemin(string rep, string fic = "")
		{
			if (rep.Length >= 2 && rep[1] == ':')
				rep = rep.Substring(2);
			else if (rep.StartsWith("\\\\"))
				rep = rep.IndexOf('\\', 2) < 0 ? "" : rep.Substring(rep.IndexOf('\\', 2));
			string p = Program.Racine;
			foreach (string partie in (rep + "\\" + fic).Split('\\', '/'))
				if (partie.Length > 0)
					p = Path.Combine(p, partie);
			return p;
		}

		void Etat(byte r)
		{
			lock (Program.DernierEtat)
				Program.DernierEtat[station] = r;
		}

		byte Etat()
		{
			byte r;
			lock (Program.DernierEtat)
				return Program.DernierEtat.TryGetValue(station, out r) ? r : (byte)1;
		}

		/* en-tete: taille (3 octets en mode 0, 4 en mode 1), etat, nombre de noms, 4 longueurs, noms */
		byte[] Entete(int taille, byte etat, params string[] noms)
		{
			List<byte> t = new List<byte>();
			if (modef == 0)
			{
				/* (groupes de maxdata trames, trames, octets de la derniere trame) */
				int groupes = taille / (maxdata * maxdata);
				int reste = taille - groupes * maxdata * maxdata;
				int trames = reste / maxdata;
				int dernier = reste - trames * maxdata;
				if (dernier > 0)
					trames++;
				t.AddRange(new[] { (byte)groupes, (byte)trames, (byte)dernier });
			}
			else
			{
				/* 4 chiffres en base 255 */
				int n = taille / 65025, reste = taille % 65025;
				t.AddRange(new[] { (byte)(n / 255), (byte)(n % 255), (byte)(reste / 255), (byte)(reste % 255) });
			}
			t.Add(etat);
			string[] q = new string[4];
			Array.Copy(noms, q, Math.Min(4, noms.Length));
			byte nb = 0;
			foreach (string s in q)
				if (!string.IsNullOrEmpty(s))
					nb++;
			t.Add(nb);
			foreach (string s in q)
				t.Add((byte)(s ?? "").Length);
			foreach (string s in q)
				t.AddRange(Latin1.GetBytes(s ?? ""));
			return t.ToArray();
		}

		bool LireEntete(byte[] d, out int taille, out byte etat, out string[] noms)
		{
			int w = modef == 0 ? 9 : 10;
			taille = 0;
			etat = 255;
			noms = new string[4];
			if (d.Length < w || w + d[w - 4] + d[w - 3] + d[w - 2] + d[w - 1] != d.Length)
				return false;
			if (modef == 0)
			{
				int trames = d[0] * maxdata + d[1];
				taille = trames == 0 ? 0 : (trames - 1) * maxdata + (d[2] == 0 ? maxdata : d[2]);
				etat = d[3];
			}
			else
			{
				taille = (d[0] * 255 + d[1]) * 65025 + d[2] * 255 + d[3];
				etat = d[4];
			}
			int p = w;
			for (int i = 0; i < 4; i++)
			{
				noms[i] = Latin1.GetString(d, p, d[w - 4 + i]);
				p += d[w - 4 + i];
			}
			return true;
		}

		/* STX | station | mode | longueur | donnees | XOR | ETX */
		byte[] Trame(byte sta, char mode, byte[] data)
		{
			List<byte> t = new List<byte> { 2, sta, (byte)mode };
			if (modef == 0)
				t.Add((byte)data.Length);
			else
			{
				t.Add((byte)(data.Length / 255));
				t.Add((byte)(data.Length % 255));
			}
			t.AddRange(data);
			byte x = 0;
			foreach (byte b in t)
				x ^= b;
			t.Add(x);
			t.Add(3);
			return t.ToArray();
		}

		void Envoyer(byte sta, char mode, byte[] data)
		{
			derniere = Trame(sta, mode, data ?? new byte[0]);
			sock.Send(derniere);
		}

		/* false sur silence ou deconnexion; mode '?' pour une trame invalide ou incomplete */
		bool LireTrame(int attente, out byte sta, out char mode, out byte[] data)
		{
			sta = 0;
			mode = '?';
			data = new byte[0];
			int c;
			do
				c = LireOctet(attente);
			while (c == 0);
			if (c < 0)
				return false;
			if (c != 2)
				return true;
			byte x = 2;
			int[] e = new int[modef == 0 ? 3 : 4];
			for (int i = 0; i < e.Length; i++)
			{
				if ((e[i] = LireOctet(6000)) < 0)
					return e[i] == -1;
				x ^= (byte)e[i];
			}
			byte[] d = new byte[modef == 0 ? e[2] : e[2] * 255 + e[3]];
			for (int i = 0; i < d.Length; i++)
			{
				if ((c = LireOctet(6000)) < 0)
					return c == -1;
				d[i] = (byte)c;
				x ^= d[i];
			}
			if (LireOctet(6000) != x || LireOctet(6000) != 3)
				return true;
			sta = (byte)e[0];
			mode = (char)e[1];
			data = d;
			return true;
		}

		/* -1 silence, -2 connexion fermee */
		int LireOctet(int attente)
		{
			if (tpos < tnb)
				return tampon[tpos++];
			try
			{
				if (!sock.Poll(attente * 1000, SelectMode.SelectRead))
					return -1;
				tnb = sock.Receive(tampon);
				tpos = 0;
				if (tnb <= 0)
					return -2;
				return tampon[tpos++];
			}
			catch (Exception)
			{
				return -2;
			}
		}
	}
}
