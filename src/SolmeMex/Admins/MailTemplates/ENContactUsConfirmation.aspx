<html>
<body style="font-family: Arial, sans-serif; font-size: 14px;">
    <p>Dear @@Name@@,</p>
    <p>Thank you for contacting us. We have received your message and will answer you within one working day.</p>
    <p>Best regards,<br />The team of @@ServerName@@</p>
</body>
</html>
