/*
 * Runs the client side of a framed TCP polling exchange with a server. It opens a connection,
 * directly or through a SOCKS5 proxy, logs in to get a station number and a frame size, then moves
 * a file frame by frame in either direction. DISTPOLLING retries CONNECTTCP and the login
 * handshake, pausing between attempts with ATTENTESIMPLE. It also sets the shared modef and
 * bufmaxdata, which every header routine reads. DISTCONNECT then drives one session: it builds
 * headers with ECRITENTETEREPONSE, sends each frame and waits for the answer through
 * ENVOITRAMEATTENDTRAME, decodes answers with LITENTETERECUE and NBTOTRAMESCALC, and passes data
 * to ECRITSUITE or takes it from CHARGESUITE. Received bytes are read from the shared bufrxd
 * buffer right after each LIRECOM call.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace FpollExecute.Units
{
	public sealed partial class FpollExecute
	{   
        // flag à l'attente d'un trame
        // retour = 0, valide, sinon 4 err com
        // info  dans Pollcom.Sxa
        internal static byte ENVOITRAMEATTENDTRAME(byte numstat, string infosenvoi, char modenv, ref char moderep, ref int totbufdata, byte multatt)
        {
            // car is only a scratch target for ATTENDCARTCP when an 'N' reply is drained. n is the
            // result: it stays 0 while all goes well and becomes 4 once any send or receive fails.
            byte car = 0;
            byte n = 0;
            // A multiplier of 0 would make the reply timeout zero, so it is raised to 1.
            // DISTCONNECT passes 1, or 2 for the slower orders.
            if (multatt == 0)
                multatt = 1;
            // T stays '#' until a usable reply is accepted. The outer loop rebuilds and resends
            // the whole frame each time the server answers with 'N'.
            char T = '#';
            while ((T == '#') && (n == 0))
            {
                // Nack is reset on every resend. While it is '#', an 'N' reply is accepted as a
                // resend request. After a timeout it becomes 'N', so an 'N' received from then on
                // fails the accept test and ends the wait with 4.
                char Nack = '#';
                int Nbd;
                // The literal $LEURRE$ selects the alternate buffer builder. Every other string,
                // the empty one included, is the payload of a normal frame of mode modenv.
                if (infosenvoi == "$LEURRE$") 
                    Nbd = DEPOSEBUFTXDLEURRE(numstat, modenv); // buf tx leurre
                else
                    Nbd = DEPOSEBUFTXD(numstat, modenv, infosenvoi); // buf tx normal

                // Nbd is the prepared byte count handed to ENVOYERBUFTXD. A failed send ends both
                // loops with 4.
                if (ENVOYERBUFTXD(Nbd))
                {
                    // D controls the inner loop and leaves '#' when a reply is taken. Modes 'P'
                    // and 'S' expect no answer: D and T are set at once, so neither loop runs
                    // again and 0 is returned right after the send.
                    char D;
                    // attent aq
                    if (modenv == 'P')
                    { D = 'P'; T = 'P'; n = 0; }
                    else if (modenv == 'S')
                    { D = 'S'; T = 'S'; n = 0; }
                    else
                        D = '#';
                    // The wait for each reply is timeoutrecoit multiplied by multatt. With multatt
                    // 2 the client waits twice the base time before treating the silence as a
                    // timeout.
                    int timeout = timeoutrecoit * multatt;
                    while ((D == '#') && (n == 0))
                    {
                        // The reply mode and station are reset before each read, so a value left
                        // from the previous pass cannot satisfy the test below.
                        moderep = '#';
                        byte sta = 255;
                        // DoEvents before and after the blocking read lets the Windows Forms
                        // message loop run, so the window keeps repainting during long waits.
                        Application.DoEvents();
                        // LIRECOM returns the received length, or -1 on timeout, or -2 and -3 for
                        // the receive and send errors named below. It also fills the station and
                        // mode of the reply.
                        totbufdata = LIRECOM(ref sta, ref moderep, timeout);
                        Application.DoEvents();
                        // A reply is accepted only when it comes from the same station, has a
                        // non-negative length and a mode among A, E, F, I, N, P, R and S.
                        if ((sta == numstat) && (moderep != Nack) && (totbufdata >= 0)
                            && ("AEFINPRS".IndexOf(moderep) >= 0))
                        {
                            // An accepted 'N' is a request to resend. Leftover bytes are read one
                            // at a time, with timeout argument 1000, until ATTENDCARTCP stops
                            // returning 1. The inner loop then ends with T still '#', so the frame
                            // is rebuilt and sent again.
                            if (moderep == 'N')
                            {
                                while (ATTENDCARTCP(ref car, 1000) == 1)
                                    ;
                                D = 'N';
                            }
                            else
                            {
                                // Any other accepted mode ends both loops with n = 0. The caller
                                // reads moderep and totbufdata to interpret the reply.
                                D = moderep;
                                T = moderep;
                            }
                        }
                        else if (totbufdata == -1) // time-out
                        {
                            // On timeout the client sends its own NACK frame, mode 'N' with no
                            // data, and waits timeoutNack from then on. It keeps waiting until a
                            // valid reply arrives or an error occurs.
                            Nack = 'N';
                            timeout = timeoutNack;
                            Nbd = DEPOSEBUFTXD(numstat, 'N', ""); // NACK                   
                            if (!ENVOYERBUFTXD(Nbd))
                            {
                                n = 4; // err: tx 
                            }
                        }
                        else
                        {
                            // Any other outcome also gives 4 and ends the wait, including a reply
                            // from another station or one with an unlisted mode. All three
                            // branches set the same code.
                            if (totbufdata == -2)
                            {
                                n = 4; // err: rx 
                            }
                            else if (totbufdata == -3)
                            {
                                n = 4; // err: tx 
                            }
                            else
                            {
                                n = 4; // err: pas de cause precise
                            }
                        }
                    } // fintq trame invalide
                }
                else { n = 4; } // 'err com'
            }
            // fintq redemandes
            return n;
        }


        // extraire nomfic,... si modef = 0: 2+2+1+1 sinon 2+2+1+1+1
        // totbufdata= nb car totals rxds: tdmx= tous les buffers
        internal static bool LITENTETERECUE(int totbufdata, ref byte nbtrameX1, ref byte nbtrameX2, ref byte nboctrameX3, ref byte nboctrameX4, ref byte ordreX4, ref string nomficA, ref string nomrepA, ref string nomficB, ref string nomrepB)
        {
            // The header is 9 bytes when modef is 0: 3 count bytes, the order byte and 5 length
            // bytes. In other modes it has 4 count bytes, so 10 in all. ECRITENTETEREPONSE writes
            // the same layout.
            byte wwo = (byte)((modef == 0) ? 9 : 10);
            bool result = true;
            int i = 0;
            int e = 0;
            nomficA = ""; nomrepA = ""; nomficB = ""; nomrepB = "";
            // All outputs are reset first, so a false result leaves empty names, zero counts and
            // order 255.
            nbtrameX1 = 0; nbtrameX2 = 0; nboctrameX3 = 0; nboctrameX4 = 0; ordreX4 = 255;
            // A reply shorter than the header is rejected.
            if (totbufdata >= wwo)
            {
                // The last five header bytes are Trans1, the number of non-empty names, then
                // Trans2 to Trans5, the lengths of file A, folder A, file B and folder B.
                byte Trans1 = (byte)bufrxd[wwo - 5];
                byte Trans2 = (byte)bufrxd[wwo - 4];
                byte Trans3 = (byte)bufrxd[wwo - 3];
                byte Trans4 = (byte)bufrxd[wwo - 2];
                byte Trans5 = (byte)bufrxd[wwo - 1];
                
                // The lengths must account for every byte received. For example, modef 0 with
                // lengths 3 and 4 requires totbufdata = 9 + 3 + 4 = 16. Any other total is
                // rejected.
                if ((wwo + Trans2 + Trans3 + Trans4 + Trans5) != totbufdata)
                    result = false;
                else
                {
                    // The first 3 bytes (4 when modef is not 0) are the count bytes later fed to
                    // NBTOTRAMESCALC. The byte after them is the order or status byte.
                    nbtrameX1 = (byte)bufrxd[0];
                    nbtrameX2 = (byte)bufrxd[1];
                    if (modef == 0)
                    {
                        nboctrameX3 = (byte)bufrxd[2];
                        ordreX4 = (byte)bufrxd[3];
                    }
                    else
                    {
                        nboctrameX3 = (byte)bufrxd[2];
                        nboctrameX4 = (byte)bufrxd[3];
                        ordreX4 = (byte)bufrxd[4];
                    }
                    // Names are read only when Trans1 is non-zero, even if some lengths are set.
                    if (Trans1 > 0)
                    {
                        // The four cases move one offset e along the data after the header. Names
                        // follow each other with no separator, in the order file A, folder A, file
                        // B, folder B. In the example above, nomficA is bufrxd[9..11] and nomrepA
                        // is bufrxd[12..15].
                        for (i = 1; i <= 4; i++)
                        {
                            int jj;
                            switch (i)
                            {
                                case 1:
                                    e = wwo;
                                    if (Trans2 > 0)
                                    {
                                        // jj is 1-based, hence bufrxd[jj - 1]. Each byte becomes
                                        // the char with the same code.
                                        nomficA = ""; for (jj = e + 1; jj <= e + Trans2; jj++)
                                            nomficA = nomficA + (char)bufrxd[jj - 1]; 
                                    }
                                    break;
                                case 2:
                                    e = e + Trans2;
                                    if (Trans3 > 0)
                                    {
                                        nomrepA = ""; for (jj = e + 1; jj <= e + Trans3; jj++)
                                            nomrepA = nomrepA + (char)bufrxd[jj - 1]; 
                                    }
                                    break;
                                case 3:
                                    e = e + Trans3;
                                    if (Trans4 > 0)
                                    {
                                        nomficB = ""; for (jj = e + 1; jj <= e + Trans4; jj++)
                                            nomficB = nomficB + (char)bufrxd[jj - 1]; 
                                    }
                                    break;
                                case 4:
                                    e = e + Trans4;
                                    if (Trans5 > 0)
                                    {
                                        nomrepB = ""; for (jj = e + 1; jj <= e + Trans5; jj++)
                                            nomrepB = nomrepB + (char)bufrxd[jj - 1]; 
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            else
                result = false;
            return result;
        }

        // reconstituer l'en-tête de réponse, 2 pour totrames, 1pour ordre
        // entête par défaut des 6 chaines
        // tailleficret= nb car à retourner
        internal static string ECRITENTETEREPONSE(int tailleficret, byte etatordre, string nomficA, string nomrepA, string nomficB, string nomrepB)
        {
            // Builds a frame header: count bytes encoding tailleficret, one order or status byte,
            // five length bytes and then the names. LITENTETERECUE parses this layout.
            byte Trans1, Trans2, Trans3, Trans4, Trans5;
            string result;
            int totnbdata1, totnbdata2, totnbdata3, totnbdata4;
            byte vv, vvv, vvvv, vvvvv;
            // A size of zero gives all-zero count bytes, 3 or 4 of them depending on modef. The
            // order byte and the names are still appended below.
            if (tailleficret == 0)
            {
                if (modef == 0)
                    result = "\0\0\0";
                else
                    result = "\0\0\0\0";
            }
            else
                if (modef == 0)
            {
                // When modef is 0, the size is split in units of bufmaxdata. With bufmaxdata 200
                // and size 45250: 1 block of 40000, then 26 frames of 200 (5200), and 50 bytes
                // left over. The frame count becomes 27, so the bytes are 1, 27, 50.
                totnbdata2 = (int)Math.Truncate((double)tailleficret / (double)(bufmaxdata * bufmaxdata));
                if (totnbdata2 < 0)
                    totnbdata2 = 0; //  nb blocs entiers
                totnbdata3 = totnbdata2 * bufmaxdata * bufmaxdata;
                totnbdata1 = (int)Math.Truncate((double)(tailleficret - totnbdata3) / (double)bufmaxdata);
                if (totnbdata1 < 0)
                    totnbdata1 = 0; // nb blocs entiers restants
                totnbdata3 = totnbdata3 + totnbdata1 * bufmaxdata;
                totnbdata4 = tailleficret - totnbdata3;
                // With no remainder the last byte is 0, which NBTOTRAMESCALC reads as a full last
                // frame. Size 400 gives 0, 2, 0, meaning 2 frames of 200.
                if (totnbdata4 <= 0)
                    totnbdata4 = 0; // car normalement final
                else
                    totnbdata1 = totnbdata1 + 1; // c'est donc un bloc unitaire

                // Each value is cast to a byte, which keeps only its low 8 bits, and is then
                // written as one char.
                vv = (byte)totnbdata2; // extraire occ essentiel
                vvv = (byte)totnbdata1;
                vvvv = (byte)totnbdata4;
                result = ((char)vv).ToString() + (char)vvv + (char)vvvv;
            }
            else
            {
                // solution:extraire puis faire mod 255 car capa Capi= 255 octets par FI 
                totnbdata3 = (int)Math.Truncate((double)((double)tailleficret / 65025f)); //65025=255*255 
                if (totnbdata3 < 0)
                    totnbdata3 = 0; //  nb blocs entiers
                // Other modes write the plain byte count in base 255 on four bytes: size = (b1·255
                // + b2)·65025 + b3·255 + b4, with no use of bufmaxdata. For example, 70000
                // contains 65025 once (b1 = 0, b2 = 1), leaving 4975 = 19·255 + 130. The bytes are
                // therefore 0, 1, 19, 130.
                totnbdata2 = (int)Math.Truncate((double)((double)totnbdata3 / 255f));
                if (totnbdata2 < 0)
                    totnbdata2 = 0; //  nb blocs entiers
                totnbdata1 = totnbdata3 - totnbdata2 * 255;
                if (totnbdata1 < 0)
                    totnbdata1 = 0; //  
                // The remainder below 65025 is then split into b3, its multiples of 255, and b4,
                // the rest from 0 to 254.
                totnbdata3 = tailleficret - totnbdata3 * 65025; // reste 1 car= 255*255 ou autre
                if (totnbdata3 < 0)
                    totnbdata3 = 0; //  nb blocs entiers
                totnbdata4 = (int)Math.Truncate((double)((double)totnbdata3 / 255f));
                if (totnbdata4 < 0)
                    totnbdata4 = 0; //  nb blocs entiers
                totnbdata3 = totnbdata3 - totnbdata4 * 255;
                if (totnbdata3 < 0)
                    totnbdata3 = 0;

                vv = (byte)totnbdata2; // extraire occ essentiel
                vvv = (byte)totnbdata1;
                vvvv = (byte)totnbdata4;
                vvvvv = (byte)totnbdata3;
                result = ((char)vv).ToString() + (char)vvv + (char)vvvv + (char)vvvvv;
            }
            // The order or status byte follows the count bytes, at the position LITENTETERECUE
            // reads as ordreX4.
            result = result + (char)etatordre; // etat sur 1 car
            Trans1 = 0; // calcul trans data suivantes sur 5 car
            // Null and empty names both count as absent, so Trans1 ends between 0 and 4. Each
            // length is cast to a byte, so a name longer than 255 chars wraps modulo 256.
            Trans2 = (byte)(nomficA == null ? 0 : (nomficA.Length)); if (Trans2 != 0) Trans1 = (byte)(Trans1 + 1);
            Trans3 = (byte)(nomrepA == null ? 0 : (nomrepA.Length)); if (Trans3 != 0) Trans1 = (byte)(Trans1 + 1);
            Trans4 = (byte)(nomficB == null ? 0 : (nomficB.Length)); if (Trans4 != 0) Trans1 = (byte)(Trans1 + 1);
            Trans5 = (byte)(nomrepB == null ? 0 : (nomrepB.Length)); if (Trans5 != 0) Trans1 = (byte)(Trans1 + 1);

            // écrire longueurs totbuftransdata + 4*5car
            result = result + (char)Trans1 + (char)Trans2 + (char)Trans3 + (char)Trans4 + (char)Trans5;

            // Names are appended in the fixed order file A, folder A, file B, folder B, and null
            // ones add nothing. With no name at all, the header ends after the five length bytes.
            if (Trans1 != 0)
                result = result + nomficA + nomrepA + nomficB + nomrepB;

            return result;
        }
        // extrait nb totrames , nboctdernièretrame selon modef 
        // nbtotframes  :nombre de trames calc (init à 1 si pour l'instant 0 cars)
        //  nboctderntrame idxfinal de la derniertrame il indexe l'étendue à prendre jusqu'à idxfinal
        internal static int NBTOTRAMESCALC(byte oct1, byte oct2, byte oct3, byte oct4, ref int nboctderntrame)
        {
            // Reverses the count bytes written by ECRITENTETEREPONSE. It returns the number of
            // frames and sets the length of the last frame.
            int vnbtotframes;
            // When modef is 0, the first two bytes are the frame count in base bufmaxdata and the
            // third is the last-frame length, with 0 meaning a full frame; oct4 is ignored. With
            // bufmaxdata 200, bytes 1, 27, 50 give 227 frames, the last one 50 bytes long.
            if (modef == 0)
            {
                // n'utilise que 3 cars
                vnbtotframes = oct1 * bufmaxdata + oct2;
                nboctderntrame = oct3;
                if (nboctderntrame == 0)
                    nboctderntrame = bufmaxdata;
            }
            else
            {
                // utilise 4 cars
                int vs = (oct1 * 255 + oct2) * 65025 + oct3 * 255 + oct4;
                // Other modes rebuild the byte count vs, then round up to whole frames. With
                // bufmaxdata 200, 70000 bytes give 350 frames with a full last frame of 200. 70030
                // bytes give 351 frames, the last one of 30.
                vnbtotframes = (int)Math.Truncate((double)vs / (double)bufmaxdata);
                nboctderntrame = vs - vnbtotframes * bufmaxdata;
                if (nboctderntrame == 0)
                    nboctderntrame = bufmaxdata;
                else
                    vnbtotframes = vnbtotframes + 1;
            }
            // DISTCONNECT uses the result as the 1-based index of the last frame. It also reuses
            // this routine to decode a plain number sent in the same encoding.
            return vnbtotframes;
        }

        /// <summary>
        /// Opens the shared Fsock, either straight to addrX:portX or to the proxy, and returns
        /// false on any failure. msgconnect carries back the SOCKS5 refusal text, which DISTPOLLING
        /// displays.
        /// </summary>
        internal static bool CONNECTTCP(ref string msgconnect)
        {
            bool result = true;
            msgconnect = "";
            Application.DoEvents();
            try
            {
                // Any previous socket is closed first, ignoring any exception, including the one
                // thrown when Fsock is null.
                Fsock.Close();
            }
            catch (Exception)
            {
            }
            try
            {
                IPEndPoint theEndPoint;
                string randomstring = "";
                int port;
                // With a proxy, the TCP connection goes to the proxy. The real target address and
                // port are given only afterwards, in the SOCKS5 exchange.
                if (proxyActifX == true)
                {
                    // procy simple : parcour selon socks v5 
                    randomstring = proxyaddrX;
                    port = proxyportX;
                }
                else
                {
                    randomstring = addrX;
                    port = portX;
                }
                string Iph = "";


                // A non-empty answer from POLLCOVERIFIPOK other than '#' is parsed as an address
                // literal. Otherwise the host text is resolved through DNS.
                Iph = POLLCOVERIFIPOK(randomstring, 0);
                if (Iph == "#")
                    Iph = "";
                if (!string.IsNullOrEmpty(Iph))
                {
                    theEndPoint = new IPEndPoint(IPAddress.Parse(Iph), port);
                }
                else
                {
                    // randomstring donne l'adrss ip sinon voir url
                    // resolution  
                    IPHostEntry entry = Dns.Resolve(randomstring);
                    Application.DoEvents();
                    // Only the first resolved address is tried. With none, theEndPoint stays null,
                    // reading its AddressFamily below throws, and the catch turns that into false.
                    if ((entry.AddressList != null ? entry.AddressList.Length : 0) != 0)
                    {
                        theEndPoint = new IPEndPoint(entry.AddressList[0], port);
                        Application.DoEvents();
                    }
                    else
                        theEndPoint = null;

                }
                Application.DoEvents();
                // The socket's address family follows the chosen endpoint, so IPv4 and IPv6
                // addresses both work.
                Fsock = new System.Net.Sockets.Socket(theEndPoint.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                Application.DoEvents();
                Fsock.Connect(theEndPoint);

                Fsock.Blocking = true;
                Application.DoEvents();
                // SOCKS5 returning an empty string counts as success. Any text is treated as a
                // refusal: the socket is closed and false is returned along with that text.
                if (proxyActifX == true)
                {
                    // finir avec la tramesocks  si connecté
                    msgconnect = SOCKS5(proxyloginX, proxypasseX, addrX, portX);
                }
                if (string.IsNullOrEmpty(msgconnect))
                {
                    result = true;
                }
                else
                {
                    Fsock.Close();
                    result = false;
                }
            }
            catch (Exception)
            {
                // Any exception, whether from parsing, DNS, connecting or SOCKS5, yields false.
                result = false;
            }
            return result;
        }

        // simple attente avec barre ou autres et gestion du stop si timeout à 0, arrêt que sur timeout s
        internal static bool ATTENTESIMPLE(int timeoutAtt, bool ReveilPda)
        {
            // Returns true only when the operator stops the wait. False means the time ran out or
            // timeoutAtt was not positive; DISTPOLLING ends its retry loop on true.
            bool result;
            if (timeoutAtt <= 0)
                result = false;
            else
            {
                // deb is the deadline on the Environment.TickCount scale in milliseconds, while
                // timeoutAtt is in seconds. A value of 30 puts the deadline 30000 ms ahead.
                int deb = Environment.TickCount + timeoutAtt * 1000;
                byte Fini = 0;
                string voinom; string anomafi = "";

                // attente ds seconde
                if (progressBarCompteur != null)
                {
                    // The progress bar is only reset here; this loop never advances it.
                    progressBarCompteur.Value = 0;
                    progressBarCompteur.Update();
                }
                do
                {
                    Application.DoEvents();
                    // The stop request is checked on every pass, right after DoEvents has
                    // processed pending window messages.
                    if (MOTDEPASSE() == 0xff) //arrêt demandé par opérateur
                    {
                        Fini = 1;
                    }
                    else
                    {
                        int timenow = Environment.TickCount;
                        if (timenow > deb) // attente terminée
                        {
                            Fini = 2;
                        }
                        else
                        {
                            // On a PDA, when the caller asks for it, the system idle timer is
                            // reset on every pass so the device does not go idle during the wait.
                            if ((PollPda) && (ReveilPda == true))
                                SystemIdleTimerReset();

                            // tt is the number of whole seconds left, so 12.9 s shows as 12. At 0
                            // the label is left as it was.
                            int tt = (int)Math.Truncate(((double)(deb - timenow)) / 1000);
                            if (LabelCompteur != null)
                            {
                                if (tt > 0)
                                {
                                    // affiche un compteur seulement à time-out non nul

                                    voinom = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 20, "Réessai dans % Sec", NT(tt));
                                    // The label is rewritten only when its text changes, which
                                    // avoids a repaint on every pass of this busy loop.
                                    if (voinom != anomafi)
                                    {
                                        LabelCompteur.Text = voinom;
                                        LabelCompteur.Update();
                                        anomafi = voinom;
                                    }
                                }
                            }

                        }
                    }

                } while (Fini == 0);

                // The countdown text is cleared whatever ended the wait.
                if (LabelCompteur != null)
                    LabelCompteur.Text = "";

                if (Fini == 2)
                    result = false;
                else
                    result = true;
            }
            return result;
        }


        // boucle de distribution du polling
         internal static byte DISTPOLLING(byte numstatpol, ref byte numstatconnect, bool premconnect)
        {
            // debu true means leave the retry loop. It starts true only so that the first pass
            // plays the start beep; later passes play the error beep.
            bool debu = true;
            string IpUsed = "";
            // The return value is the station number once logged in, 0 when the server refused or
            // the protocol failed, and 255 when the operator stopped the retries.
            byte etat = 255; // sera 0 si fin de la première connexion (sert en sorti legitime car buf vido sera return 1<>0)
            int res;
            int vdirmess;
            // boucle principale asynchrone, attend Ack de chaque tx..
            int waitcumul = 0;
            do
            {
                if (debu == true)
                { POLLCOBEEPDEBUT(); debu = false; }
                else
                    POLLCOBEEPERR();

                // vdirmess is the delay in seconds before the next attempt; the outcome switch
                // below sets it.
                vdirmess = 1;
                etat = 255;


                AFFCOMPTEUR("", 0, 0);
                AFFINFOS(Pmsg4);
                byte stateX; string err; byte Nstat = 0; char M = '#';
                // IpUsed receives the SOCKS5 refusal text, if any, and is shown when the
                // connection fails.
                bool cnct = CONNECTTCP(ref IpUsed);
                if (cnct) 
                {
                    AFFINFOS(Pmsg5);
                    stateX = 0;
                    // modef and bufmaxdata are shared with the header routines. They are set to
                    // the base format before the server's greeting, so the first exchanges use
                    // that format.
                    modef = 0; bufmaxdata = 200; // en attendant la 1ière réponse du srv, valeurs standard
                    byte bModVers = 0;
                    int maxData = bufmaxdata;

                    // The server speaks first, with a frame from station 0 in mode 'P'. Its
                    // payload, if any, is a comma-separated list.
                    res = LIRECOM(ref Nstat, ref M, 6000);
                    if ((res >= 0) && (Nstat == 0) && (M == 'P'))// buff vide -> attent existence de sxb
                    {
                        if (res > 0)
                        {
                            // virg counts fields: bytes before the first comma (44) form Vers, so
                            // '2.98,x' gives '2.98'. Only whether Vers is empty matters, and the
                            // scan stops after more than 50 commas.
                            int virg = 1;
                            string Vers = "";
                            for (int i = 0; i <= (res - 1); i++)
                            {
                                if (bufrxd[i] == 44)
                                    virg = virg + 1;
                                else
                                    if (virg == 1) Vers = Vers + (char)bufrxd[i];
                                if (virg > 50) break;
                            }
                            if (Vers != "")
                            {
                                bModVers = 1; // 1.01 ou plus
                                // A non-empty first field lets the client propose PollNboctdatas
                                // bytes per frame instead of the base 200.
                                maxData = PollNboctdatas;
                            }
                        }
                        // The 'A' answer carries the login, the client protocol level, the frame
                        // size and PollGuid, separated by commas.
                        res = DEPOSEBUFTXD(numstatpol, 'A', loginX + "," + "1.01" + "," + maxData.ToString() + "," + PollGuid); // accusé
                        if (ENVOYERBUFTXD(res))
                        {
                            // relect résultat
                            if (bModVers != 0)
                            {
                                // The new format is switched on only after this answer has been
                                // sent, and bufmaxdata changes only when modef becomes 1.
                                modef = bModVers;
                                if (modef == 1)
                                    bufmaxdata = maxData;
                            }
                            // The second 'P' frame carries the login verdict. When premconnect is
                            // true, the station it comes from becomes this client's station.
                            res = LIRECOM(ref Nstat, ref M, 6000);
                            if (M == 'P')
                            {
                                // changement de station
                                if (premconnect == true)
                                    numstatpol = Nstat;

                                // An empty payload means accepted. One more empty 'A' must then be
                                // answered by an empty 'A' from the same station to complete the
                                // login.
                                if (res == 0)
                                {
                                    res = DEPOSEBUFTXD(numstatpol, 'A', ""); // accusé
                                    if (ENVOYERBUFTXD(res))
                                    {
                                        res = LIRECOM(ref Nstat, ref M, 6000);
                                        if ((res == 0) && (Nstat == numstatpol) && (M == 'A'))
                                        {
                                            etat = numstatpol; // >= 1(!!),,,valides
                                        }
                                        else
                                        {
                                            stateX = 1;// Doit etre P sans data
                                        }
                                    }
                                    else 
                                    {
                                        stateX = 2;// 'Erreur connexion'
                                    }
                                }
                                else
                                    if (res >= 2)
                                    {
                                        // Otherwise the first two bytes form a status code and the
                                        // rest is a text shown to the operator. Only codes 70 to
                                        // 73 and 00 are recognised; any other code gives stateX 3.
                                        err = ""; string err1 = "";
                                        for (int i = 0; i <= (res - 1); i++)
                                        {
                                            if (i > 1) err1 = err1 + (char)bufrxd[i];
                                            else err = err + (char)bufrxd[i];
                                        }
                                        if (err == "71")
                                        {
                                            // nom ou pass incorrect
                                            AFFINFOS(err1);
                                            stateX = 7;
                                        }
                                        else if (err == "72")
                                        {
                                            // max nb connexions atteint
                                            AFFINFOS(err1);
                                            stateX = 8;
                                        }
                                        else if (err == "73")
                                        {
                                            // ipauth
                                            AFFINFOS(err1);
                                            stateX = 5;
                                        }
                                        else if (err == "70")
                                        {
                                            // compte bloqué
                                            AFFINFOS(err1);
                                            stateX = 6;
                                        }
                                        else if (err == "00")
                                        {
                                            // accusé 2.98b+, enter dans path
                                            HomeRep = SUPSLASHFINAL(err1);
                                            // HomeRep receives the text without its trailing
                                            // slash, then the same closing 'A' exchange as in the
                                            // empty-payload case follows.
                                            res = DEPOSEBUFTXD(numstatpol, 'A', ""); // accusé
                                            if (ENVOYERBUFTXD(res))
                                            {
                                                res = LIRECOM(ref Nstat, ref M, 6000);
                                                if ((res == 0) && (Nstat == numstatpol) && (M == 'A'))
                                                {
                                                    etat = numstatpol; // >= 1(!!),,,valides
                                                }
                                                else
                                                {
                                                    stateX = 1; // err prot
                                                }
                                            }
                                            else {
                                                stateX = 2; // 'Erreur connexion'
                                            }
                                        }
                                        else 
                                        {
                                            stateX = 3; // err sauve envoyé - dlan ou autrre
                                        }
                                    }
                                    else
                                    {
                                        // A one-byte payload cannot hold a code and is handled
                                        // like an unknown code.
                                        stateX = 3; // err sauve envoyé - dlan
                                    }
                            }
                            else
                            {
                                stateX = 1; // 
                            }
                        }
                        else 
                        {
                            stateX = 2; // 'Erreur connexion'
                        }
                    }
                    else 
                        if (res < 0)
                        {
                            // A failed read of the greeting counts as a lost connection and is
                            // retried. A greeting from the wrong station or with the wrong mode is
                            // a protocol error and ends the loop.
                            stateX = 4; // 'Connexion Perdue'
                        }
                        else
                        {
                            stateX = 1; // 
                        }

                    // 1 err prot
                    // 2 err com
                    //retour se refait à la réconnexion:2 sinon
                    // 3 err sauve à la réconnexion: essai différé
                    // 4 Connexion coupée (bbuf vide premier controle)
                    switch (stateX)
                    {
                        // Outcomes 0, 1, 3 and 6 end the loop. Outcomes 2, 4, 5, 7 and 8 only set
                        // the delay before another attempt.
                        case 0:// connexion établie
                            debu = true;
                            AFFINFOS(Pmsg6);
                            POLLCOBEEPINTER();
                            break;
                        case 1: // prot
                            AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 30, "Protocole non reconnu", ""));
                            POLLCOBEEPERR();
                            debu = true;
                            etat = 0;// sera 0 si fin de la première connexion (sert en sorti legitime car buf vido sera return 1<>0)
                            break;
                        case 2: // com 
                            AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 31, "Défaut de communication", ""));
                            vdirmess = 2;
                            break;
                        case 3: // autre
                            AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 32, "Entrée interdite", ""));
                            POLLCOBEEPERR();
                            debu = true;
                            etat = 0;// sera 0 si fin de la première connexion (sert en sorti legitime car buf vido sera return 1<>0)
                            break;
                        case 4: // 'Connexion Perdue'
                            AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 33, "Connexion perdue", ""));
                            vdirmess = 2;
                            break;
                        case 5: // ipnonauthorité
                            // Refusals that may clear later are retried with longer pauses: 60 s
                            // for an unauthorised IP, 30 s for a bad login, 10 s when the
                            // connection limit is reached.
                            vdirmess = 60;
                            break;
                        case 6: // permissions nulles ou bloquées
                            debu = true;
                            POLLCOBEEPERR();
                            etat = 0;// sera 0 si fin de la première connexion (sert en sorti legitime car buf vido sera return 1<>0)
                            break;
                        case 7: // err nom ou pass
                            vdirmess = 30;
                            break;
                        case 8: // max ten atteint
                            vdirmess = 10;
                            break;
                    }
                }
                else
                {
                    // When the connection fails, the SOCKS5 refusal text is shown if there is one,
                    // otherwise the generic message.
                    if (string.IsNullOrEmpty(IpUsed))
                    {
                        AFFINFOS(Pmsg7);
                    }
                    else
                    {
                        AFFINFOS(IpUsed);
                    }
                    vdirmess = 2;
                }
                if (debu == false)
                {
                    // etat is reset here so that a stop during the wait below returns 255.
                    etat = 255;
                    // attente avant reconnect

                    waitcumul += vdirmess;
                    // Once the delays add up to 600 s, the total stays capped and the waits no
                    // longer reset the PDA idle timer. Each wait still lasts vdirmess seconds;
                    // with 2-second retries this happens after 300 attempts.
                    if (waitcumul >= 600)
                    {
                        // au bout de 10 minutes passe à chaque 10 minutes   
                        waitcumul = 600;
                        if (ATTENTESIMPLE(vdirmess, false) == true)
                            debu = true;
                    }
                    else
                    {
                        if (ATTENTESIMPLE(vdirmess, true) == true)
                            debu = true;
                    }
                }
                // stop demandé par attente

            } while (debu == false); // fintq
            // A stop and a refusal both set errbeep for the caller.
            if ((etat == 255) || (etat == 0))
                errbeep = true;
            // numstatconnect returns the station in use, which may have been replaced by the
            // server's on a first connection.
            numstatconnect = numstatpol;

            return etat;
        }


        // boucle de distribution du polling
        // entrée sockXX  numstat = numstat séance
        // mode = modedébut, etatorder = état si écr
        // totbuf transdatas si send
        // nomfic1...4 : noms enregistrement des fichiers séance asynchrone
        // pour modedébut = modenv: seule la partie 'timeopourl' est  retournbée par le serveur  =>nbsec
        // si pas nbsec =>data
        // mais le résultat  également
        // surveiller le 99 toplusieursverrou
        internal static byte DISTCONNECT(byte numstat, char modedeb, byte etatordre, string nomficA, string nomrepA, string nomficB, string nomrepB, ref int timeoutAtt)
        {
            // taillerepcalc receives the last-frame length from NBTOTRAMESCALC. vr is the index of
            // the last reply handled, -1 before the header reply. totq is the number of data
            // frames, -1 for an empty file in 'R'.
            int taillerepcalc = 0;
            int totq; int vr; // nbtrames indexé à 1 attendu vs réellement acquis

            byte modecaplocale;
            // on6 holds the 0x80 flag taken from POLLCOLITLECTSEULEFIC in 'R' or from the received
            // order byte in 'E'. on7 is the step result: 0 to go on, any other value a code that
            // ends the session.
            byte on6 = 0, on7;
            // bda, bdd, adi, pri and lo receive the count bytes and order byte of a received
            // header. All four names are read into dada, which is not used afterwards.
            byte bda = 0, bdd = 0, adi = 0, pri = 0, lo = 0; string dada = "";
            char M = '#'; int nb = 0;
            byte nredem; string svbuf = "";
            // nredem 100 keeps the loop going; any other value ends it and is returned. Inside
            // this do-while, continue jumps to the while test. A continue after setting nredem to
            // 1 or 2 therefore ends the session, while one with nredem still 100 starts a new
            // pass.
            nredem = 100;
            vr = -1; totq = 0;
            // Both temp flags are cleared, so the cleanup after the loop closes only streams whose
            // flag is set again during this session.
            tmpeOuvert = false; tmprOuvert = false;
            AFFCOMPTEUR("", 0, 0);
            AFFINFOS("");
            if (nredem == 100)
            {
                do
                {
                    // Each pass resets the timeout multiplier to 1 and the step result to 0.
                    modecaplocale = 1; on7 = 0;
                    switch (modedeb)
                    {
                        // Modes F, I, P and S send a frame with no payload.
                        case 'F':
                        case 'I':
                        case 'P':
                        case 'S':
                            svbuf = "";
                            break;
                        case 'E':
                            // 'E' first sends a request header with size 0, then empty frames,
                            // each one asking for the next data frame. The data received is passed
                            // to ECRITSUITE with the names of file B and folder B.
                            if (vr == -1)
                            {
                                on6 = 0;
                                // etatordre selects which names go into the request. File A and
                                // folder A go alone for 0, 1, 5, 6, 8 and 9; file B is added for
                                // 3; all four go for 2, 4 and 7. Orders 4, 8 and 9 double the
                                // reply timeout, and 8 and 9 are sent as 8 and then kept locally
                                // as 0 and 1.
                                switch (etatordre)
                                {
                                    case 0:
                                    case 1:
                                        svbuf = ECRITENTETEREPONSE(0, 0, nomficA, nomrepA, "", "");
                                        break;
                                    case 2:
                                        svbuf = ECRITENTETEREPONSE(0, 2, nomficA, nomrepA, nomficB, nomrepB);
                                        break;
                                    case 3:
                                        svbuf = ECRITENTETEREPONSE(0, 3, nomficA, nomrepA, nomficB, "");
                                        break;
                                    case 4:
                                        svbuf = ECRITENTETEREPONSE(0, 4, nomficA, nomrepA, nomficB, nomrepB);
                                        modecaplocale = 2;
                                        break;
                                    case 5:
                                        svbuf = ECRITENTETEREPONSE(0, 5, nomficA, nomrepA, "", "");
                                        break;
                                    case 6:
                                        svbuf = ECRITENTETEREPONSE(0, 6, nomficA, nomrepA, "", "");
                                        break;
                                    case 7:
                                        svbuf = ECRITENTETEREPONSE(0, 7, nomficA, nomrepA, nomficB, nomrepB);
                                        break;
                                    case 8:
                                    case 9: svbuf = ECRITENTETEREPONSE(0, 8, nomficA, nomrepA, "", "");
                                        if (etatordre == 8) etatordre = 0;
                                        if (etatordre == 9) etatordre = 1;
                                        modecaplocale = 2;
                                        break;
                                }
                                AFFCOMPTEUR("", 0, 0);
                                // Orders 2 to 7 show one message; the others, including 8 and 9
                                // after their mapping, show the other.
                                if ((etatordre >= 2) && (etatordre < 8) && (!string.IsNullOrEmpty(svbuf)))
                                    AFFINFOS(Pmsg8);
                                else AFFINFOS(Pmsg9);
                            }
                            else if (vr < totq)
                            {
                                // While frames remain, an empty frame asks for the next one. Past
                                // the last one, on7 = 1 ends the session with 1.
                                svbuf = "";
                            }
                            else
                            {
                                on7 = 1;
                            }
                            break;
                        case 'R':
                            // 'R' first sends a header with the size of file A, its flag and the
                            // names of file B and folder B. It then sends file A in frames loaded
                            // by CHARGESUITE.
                            if (vr == -1)
                            {
                                on6 = 0;
                                // A negative size ends the session with 2.
                                int tailerep = POLLCOTAILLEFIC(nomrepA + "\\" + nomficA);                                
                                if (tailerep < 0)
                                    on7 = 2;// err fic
                                else
                                {
                                    // A result of 1 from POLLCOLITLECTSEULEFIC adds 0x80 to the
                                    // order byte sent.
                                    if (POLLCOLITLECTSEULEFIC(nomrepA + "\\" + nomficA) == 1) 
                                        on6 = 0x80; else on6 = 0;
                                    // An empty file gets totq = -1: only the header is sent, and
                                    // the server's reply to it ends the session.
                                    if (tailerep == 0)
                                    {
                                        svbuf = ECRITENTETEREPONSE(tailerep, (byte)(etatordre + on6), nomficB, nomrepB, "", ""); // enlever le 1er 0 enreg à 0 mais jamais utilisé
                                        if (etatordre == 8) etatordre = 0;
                                        if (etatordre == 9) etatordre = 1;
                                        totq = -1;
                                        AFFINFOS(Pmsg10);
                                    }
                                    else
                                    {
                                        svbuf = ECRITENTETEREPONSE(tailerep, (byte)(etatordre + on6), nomficB, nomrepB, "", ""); // enlever le 1er 0 enreg à 0 mais jamais utilisé
                                        if (etatordre == 8) etatordre = 0;
                                        if (etatordre == 9) etatordre = 1;
                                        // The frame count is read back from the header just built.
                                        // When modef is 0, svbuf[3] is the order byte, which
                                        // NBTOTRAMESCALC ignores. For example, 45250 bytes at 200
                                        // per frame give totq 227.
                                        totq = NBTOTRAMESCALC((byte)svbuf[0], (byte)svbuf[1], (byte)svbuf[2], (byte)svbuf[3], ref taillerepcalc);
                                        AFFINFOS(Pmsg10);
                                        AFFCOMPTEUR(Pmsg11, totq, 0);
                                    }

                                }
                            }
                            else if (vr <= totq)
                            {
                                // Frame vr, from 1 to totq, of file A is loaded; an empty result
                                // ends the session with 2.
                                svbuf = CHARGESUITE(nomficA, nomrepA, vr);
                                if (string.IsNullOrEmpty(svbuf))
                                {
                                    on7 = 2;// err fic
                                }
                                else AFFCOMPTEUR(Pmsg11, totq, vr);
                            }
                            else
                            {
                                on7 = 1;
                            }
                            break;
                    }

                    if (on7 == 0)
                    {
                        // on7 becomes 0 for a valid reply, with its mode in M and its length in
                        // nb, or 4 on a communication error.
                        on7 = ENVOITRAMEATTENDTRAME(numstat, svbuf, modedeb, ref M, ref nb, modecaplocale);
                    }
                    // The operator's stop overrides the result. Modes P and S always end after one
                    // send with 254, which is returned as 0.
                    if (MOTDEPASSE() == 0xff) on7 = 255; // arrêt demandé par opérateur
                    if ((modedeb == 'P') || (modedeb == 'S')) on7 = 254;


                    // Each mode checks the mode of the reply; a wrong mode ends the session with
                    // 1.
                    if (on7 == 0)
                    {
                        switch (modedeb)
                        {
                            // 'I' returns the first reply byte plus 10, cast to a byte.
                            case 'I':
                                if (M != 'I')
                                {nredem = 1;   continue;} 
                                else nredem = (byte)(bufrxd[0] + 10);
                                break;
                            // 'F' returns 10 when the server answers with 'A'.
                            case 'F':
                                if (M != 'A')
                                { nredem = 1; continue;}
                                else nredem = 10;
                                break;
                            case 'E':
                                if (M != 'E')
                                { nredem = 1; continue;}
                                // vr counts the 'E' replies: 0 is the header reply, and 1 to totq
                                // are the data frames.
                                ++vr;
                                if (vr == 0)
                                {
                                    if (LITENTETERECUE(nb, ref bda, ref bdd, ref adi, ref pri, ref lo, ref dada, ref dada, ref dada, ref dada))
                                    {
                                        // An order byte of 0x80 or more carries the flag. The flag
                                        // is removed from lo and passed to each ECRITSUITE call
                                        // through on6.
                                        if (lo >= 0x80)
                                        {
                                            lo -= 0x80; on6 = 0x80;
                                        }
                                        else on6 = 0;
                                        // lo 0 means data follows. For orders 0 and 1 the counts
                                        // give totq, and all-zero counts lead to a single
                                        // ECRITSUITE call with 0 bytes and etatordre + 0x80. For
                                        // higher orders the reply is only an acknowledgement and
                                        // returns 10.
                                        if (lo == 0)
                                        {
                                            // si accusé en test de route, pas d'infos
                                            if (etatordre < 2)
                                            {
                                                if ((bda == 0) && (bdd == 0) && (adi == 0) && (pri == 0))
                                                {
                                                    if (!ECRITSUITE(0, nomficB, nomrepB, (byte)(etatordre + 0x80), on6))
                                                    { nredem = 2; continue;}
                                                    else
                                                    nredem = 10;                                                  
                                                }
                                                else
                                                {
                                                    totq = NBTOTRAMESCALC(bda, bdd, adi, pri, ref taillerepcalc);
                                                    AFFINFOS(Pmsg12);
                                                    AFFCOMPTEUR(Pmsg13, totq, 0);
                                                }
                                            }
                                            else nredem = 10;
                                        }
                                        else
                                            if (lo == 9)
                                        {
                                            // lo 9 returns 9 with a number decoded like a size,
                                            // (frames - 1) × bufmaxdata + last length. With
                                            // bufmaxdata 200 and modef 0, bytes 0, 1, 30 give 1
                                            // frame of 30, so timeoutAtt = 30. Any other lo is
                                            // returned as lo + 10.
                                            nredem = 9;
                                            timeoutAtt = NBTOTRAMESCALC(bda, bdd, adi, pri, ref taillerepcalc);
                                            if (taillerepcalc > 0)
                                                timeoutAtt = timeoutAtt - 1;
                                            if (timeoutAtt < 0)
                                                timeoutAtt = 0;
                                            timeoutAtt = timeoutAtt * bufmaxdata;
                                            timeoutAtt = timeoutAtt + taillerepcalc;
                                        }
                                        else nredem = (byte)(lo + 10);
                                    }
                                    else
                                    { nredem = 1; continue;}
                                }
                                else
                                {
                                    AFFCOMPTEUR(Pmsg12, totq, vr);
                                    // Before the last frame, every data frame must be exactly
                                    // bufmaxdata bytes, and a shorter one ends the session with 1.
                                    // The first is written with mode byte 255 and the following
                                    // ones with 32.
                                    if (vr < totq)
                                    {
                                        if (nb == bufmaxdata)
                                        {
                                            // complet:ATTENTION si maxtpdata= 0?
                                            // repondu via http: nbdata=0 bux taillefic <> 0; on ne peut  distinguer !
                                            if (vr == 1)
                                            {
                                                if (!ECRITSUITE(nb, nomficB, nomrepB, 255, on6))
                                                { nredem = 2; continue; }
                                            }
                                            else
                                            {
                                                if (!ECRITSUITE(nb, nomficB, nomrepB, 32, on6))
                                                { nredem = 2; continue; }
                                            }
                                        }
                                        else
                                        {
                                            nredem = 1; continue;
                                        }
                                    }
                                    else
                                        if (nb == taillerepcalc)
                                    {
                                        // The last frame must have the length computed from the
                                        // header, 50 in the 45250-byte case. It is written with
                                        // etatordre, or with etatordre + 0x80 when it is also the
                                        // first frame.
                                        AFFCOMPTEUR("#", totq, totq);
                                        // With a single frame, the final write carries the state
                                        // plus 0x80. A POLLINFO.DHA file first updates the date
                                        // and time from the received data, and is deleted after
                                        // the write.
                                        if (vr == 1)
                                        {
                                            // il a déjà eu droit à la première trame en attente, 
                                            // à sa demande, il faut ouvrir ligne 2 garder 0 car fin de transmit
                                            if (POLLUPCASESTR(nomficA) == "POLLINFO.DHA")
                                                MAJDATEHEURE(nb);
                                            // A POLLINFO.DHA target is deleted after this write
                                            // whether or not the write succeeded.
                                            if (!ECRITSUITE(nb, nomficB, nomrepB, (byte)(etatordre + 0x80), on6))
                                            {
                                                nredem = 2;
                                            }
                                            else
                                            {
                                                nredem = 10;
                                            }
                                            // changer aussi là
                                            if (POLLUPCASESTR(nomficA) == "POLLINFO.DHA")
                                                POLLCOEFFACEFIC(nomrepB + "\\" + nomficB);
                                        }
                                        else
                                        {
                                            if (!ECRITSUITE(nb, nomficB, nomrepB, etatordre, on6))
                                            {
                                                nredem = 2;
                                            }
                                            else
                                            {
                                                nredem = 10;
                                            }
                                        }
                                    }
                                    else { nredem = 1; continue; }
                                }
                                break;
                            case 'R':
                                // In 'R', vr 0 is the reply to the header and vr k + 1 is the
                                // reply to frame k.
                                if (M != 'R')
                                {
                                    nredem = 1; continue;
                                }
                                ++vr;
                                if (vr == 0)
                                {
                                    if (LITENTETERECUE(nb, ref bda, ref bdd, ref adi, ref pri, ref lo, ref dada, ref dada, ref dada, ref dada))
                                    {
                                        // lo 0 accepts the header. An empty file ends with 10.
                                        // Otherwise vr jumps to 1 and the loop goes on with nredem
                                        // still 100, so the next pass sends frame 1.
                                        if (lo == 0)  // renvoyé si log incorrect ou erreur(50);!!!
                                        {
                                            if (totq == -1)
                                                nredem = 10;
                                            else
                                            {
                                                ++vr;// saut à 1
                                                continue;
                                            }
                                        }
                                        else
                                            if (lo == 9)
                                        {
                                            // lo 9 decodes timeoutAtt the same way as in 'E'.
                                            nredem = 9;
                                            timeoutAtt = NBTOTRAMESCALC(bda, bdd, adi, pri, ref taillerepcalc);
                                            if (taillerepcalc > 0)
                                                timeoutAtt = timeoutAtt - 1;
                                            if (timeoutAtt < 0)
                                                timeoutAtt = 0;
                                            timeoutAtt = timeoutAtt * bufmaxdata;
                                            timeoutAtt = timeoutAtt + taillerepcalc;

                                        }
                                        else
                                        {
                                            // A non-zero status is returned as lo + 10 only for an
                                            // empty file; with data frames still to send, it ends
                                            // the session with 1.
                                            if (totq == -1)
                                                nredem = (byte)(lo + 10);
                                            else
                                            { nredem = 1; continue; }
                                        }
                                    }
                                    else
                                    {
                                        nredem = 1; continue;
                                    }
                                }
                                else
                                    if (vr == totq + 1)
                                {
                                    // The reply to the last frame must be exactly one byte, '#'
                                    // (0x23), to give 10. With totq 3 this is the reply counted as
                                    // vr 4.
                                    if (nb == 1)
                                    {
                                        if ((bufrxd[0] == 0x23))
                                        {
                                            // nom2#0[lf auto]'data']lf


                                            nredem = 10;
                                        }
                                        else { nredem = 1; continue; }
                                    }
                                    else { nredem = 1; continue; }
                                }
                                else
                                {
                                    // Replies to earlier frames must be empty acknowledgements.
                                    if (nb != 0)
                                        { nredem = 1; continue; }
                                }
                                break;
                        }
                    }
                    else if (on7 == 254)
                        nredem = 0; // promo
                    else
                        nredem = on7;

                } while (nredem == 100);
            }
            try
            {
                // The temp streams are closed whatever the outcome, errors are ignored, and then
                // both flags are cleared.
                if (tmpeOuvert == true) streamfictmpe.Close();
            }
            catch (Exception)
            {
            }
            try
            {
                if (tmprOuvert == true) streamfictmpr.Close();
            }
            catch (Exception)
            {
            }
            tmpeOuvert = false; tmprOuvert = false;


            // Pollcom.Sxa and Pollcom.Sxb in nomrepoll are deleted at the end of every session.
            EFFACEUNFIC("Pollcom.Sxa", nomrepoll);
            EFFACEUNFIC("Pollcom.Sxb", nomrepoll);
            AFFCOMPTEUR("", 0, 0);
            AFFINFOS("");

            // nredem is 0 for P and S, 9 with timeoutAtt set, 10 on success, lo + 10 for a server
            // status, first byte + 10 for 'I', 1 for a protocol error, 2 for a file error, 4 for a
            // communication error and 255 for an operator stop.
            return nredem;

        }

        /// <summary>
        /// Appends one line to Pollcom.Ret, in the folder returned by POLLCOREPEXE, prefixed with
        /// 'Station=' and the station number from NT. The file is created if it does not exist, and
        /// any exception gives false.
        /// </summary>
        internal static bool ECRITRES(string ligne, byte NumStat)
        {
            bool result;
            try
            {
                ligne = "Station=" + NT(NumStat) + " " + ligne;
                System.IO.StreamWriter w1 = new System.IO.StreamWriter(POLLCOREPEXE() + "\\" + "Pollcom.Ret", true);
                w1.WriteLine(ligne);
                w1.Close();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
    }
}
