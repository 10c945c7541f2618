using System;
using UnityEngine;
namespace LanteNo
{
    //Clase de Mensaje para enviar mensajes MSG entre Stados
    public class Telegram
    {
        //Constante para filtrar mensajes duplicados
        private const double smallestDelay = 0.25;

        //Identifica el Estado, y almacena su Id de Estado
        private int sender;
        public int Sender
        {
            get { return sender; }
            set { sender = value; }
        }

        //Identidica el Estado receptor, y almacena su Id de Estado
        private int receiver;
        public int Receiver
        {
            get { return receiver; }
            set { receiver = value; }
        }

        //Almacena el Enumerado del Mensaje
        private MessageType message;
        public MessageType Message
        {
            get { return message; }
            set { message = value; }
        }

        //Establece el tiempo en el que se envio el mensaje
        private double dispatchTime;
        public double DispatchTime
        {
            get { return dispatchTime; }
            set { dispatchTime = value; }
        }

        //Se caracteriza por ser un puntero, la cual almacena cualquier información respecto al mensaje
        private object extraInfo;
        public object ExtraInfo
        {
            get { return extraInfo; }
            set { extraInfo = value; }
        }

        //Determina que canal utiliza el mensaje
        private MessageChannel channel;

        /// <summary>
        /// Shorthand for a telegram on BROADCAST_CHANNEL.
        /// </summary>
        public Telegram(double pDispatchTime, int pSender, int pReceiver, MessageType pMessage, object pExtraInfo)
           : this(pDispatchTime, pSender, pReceiver, pMessage, pExtraInfo, MessageChannel.BROADCAST_CHANNEL)
        {

        }

        public Telegram(double pDispatchTime, int pSender, int pReceiver, MessageType pMessage, object pExtraInfo, MessageChannel pChannel)
        {
            sender = pSender;
            receiver = pReceiver;
            message = pMessage;
            dispatchTime = pDispatchTime;
            extraInfo = pExtraInfo;
            channel = pChannel;
        }

        //Constructor por Defecto del Telegram
        public Telegram() : this(-1, -1, -1, MessageType.NO_MESSAGE, null)
        {

        }


        /// <summary>
        /// Two telegrams are equal when sender, receiver and message match and their dispatch times
        /// differ by less than smallestDelay. Channel and ExtraInfo are ignored. With times 1.0 and
        /// 1.2 they are equal; with 1.0 and 1.25 they are not. pMsg must be a Telegram, or the cast
        /// throws.
        /// </summary>
        public override bool Equals(object pMsg)
        {
            Telegram tmpMsg = (Telegram)pMsg;
            return (Math.Abs(this.DispatchTime - tmpMsg.DispatchTime) < smallestDelay)
                && (this.Sender == tmpMsg.Sender)
                && (this.Receiver == tmpMsg.Receiver)
                && (this.Message == tmpMsg.Message);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Uses the time-tolerant Equals, so msg1 must not be null.
        /// </summary>
        public static bool operator ==(Telegram msg1, Telegram msg2)
        {
            return msg1.Equals(msg2);
        }

        public static bool operator !=(Telegram msg1, Telegram msg2)
        {
            return !msg1.Equals(msg2);
        }

        /// <summary>
        /// Telegrams that count as equal are never less than each other, even if their times differ
        /// slightly. Otherwise only DispatchTime decides the order.
        /// </summary>
        public static bool operator <(Telegram msg1, Telegram msg2)
        {
            if (msg1 == msg2)
            {
                return false;
            }
            return msg1.DispatchTime < msg2.DispatchTime;
        }

        /// <summary>
        /// Mirrors the less-than operator: equal telegrams are never greater, and otherwise
        /// DispatchTime decides.
        /// </summary>
        public static bool operator >(Telegram msg1, Telegram msg2)
        {
            if (msg1 == msg2)
            {
                return false;
            }
            return msg1.DispatchTime > msg2.DispatchTime;
        }
    }
}
